/*
 * Contract that turns a critics pack of one EvaluateElementType into evaluated items, and turns
 * actors plus an optional role note id into role items.
 */
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using System;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public interface IBasicEvaluatedItemsProvider
    {
        List<EvaluatedItem> GetEvaluatedItems(EvaluatePack critics,EvaluateElementType type);
        List<EvaluatedItem> GetRoleEvaluatedItems(List<Actor> actors, Guid? roleNoteId);
    }
}
