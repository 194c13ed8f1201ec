/*
 * Lists a noter's evaluated items, as role responses from actors or as film items from an
 * EvaluatePack.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IEvaluatedItemsFinder
    {
        List<RolEvaluatedItemResponse> Find(List<Actor> actors, string noter);
        List<EvaluatedItemFilm> Find(EvaluatePack evaluate, string noter);
    }
}
