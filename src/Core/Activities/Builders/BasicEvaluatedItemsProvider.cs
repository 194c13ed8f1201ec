/*
 * Copies stored evaluations into flat EvaluatedItem lists holding the id, noter and note. The
 * items come either from the first element of a given type in a pack, or from the actor whose
 * evaluation holds a given note id. Both methods return an empty list instead of null.
 */
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Builders
{
    public class BasicEvaluatedItemsProvider : IBasicEvaluatedItemsProvider
    {
        public List<EvaluatedItem> GetEvaluatedItems(EvaluatePack critics, EvaluateElementType type)
        {
            // A null pack, null elements or no element of the type each give null through the `?.`
            // chain, which the next step swaps for an empty list. Only the first element of the
            // type is used.
            var notes =
                critics?.EvaluateElements?.FirstOrDefault(a => a.Type == type)?.Items
                    .Select(a => new EvaluatedItem() { Id = a.Id, Noter = a.Noter, Note = a.Note }).ToList();
            if (notes == null)
            {
                notes = new List<EvaluatedItem>();
            }
            return notes;
        }

        public List<EvaluatedItem> GetRoleEvaluatedItems(List<Actor> actors, Guid? roleNoteId)
        {
            if (!roleNoteId.HasValue)
            {
                return new List<EvaluatedItem>();
            }
            
            // The whole item list of the first actor holding the id is returned, not only that
            // note. For example, items A, B, C with roleNoteId equal to B give A, B, C.
            var notes = actors.FirstOrDefault(a => a.EvaluateElement?.Items?.Any(b => b.Id == roleNoteId) == true)?.EvaluateElement?.Items.Select(a => new EvaluatedItem() { Id = a.Id, Noter = a.Noter, Note = a.Note }).ToList();
            if (notes == null)
            {
                notes = new List<EvaluatedItem>();
            }
            return notes;
        }
    }
}
