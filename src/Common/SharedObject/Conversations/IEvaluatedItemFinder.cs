/*
 * Resolves evaluated notes either from an actor list or from an EvaluatePack. A film response can
 * be looked up by note Guid, or by noter and element type.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IEvaluatedItemFinder
    {
        RolEvaluatedItemResponse GetResponse(List<Actor> actors,Guid noteId);
        EvaluatedItemFilm GetResponse(EvaluatePack evaluate, Guid noteId);
        EvaluatedItemFilm GetResponse(EvaluatePack evaluate,string noter, EvaluateElementType type);
        EvaluatedItem FindRoleNote(List<Actor> actors, Guid noteId);
        EvaluatedItem FindCategoryNote(EvaluatePack evaluate, Guid noteId);
    }
}
