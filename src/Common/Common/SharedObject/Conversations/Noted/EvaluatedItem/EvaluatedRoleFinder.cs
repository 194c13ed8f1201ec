/*
 * Looks up single evaluations by note Guid or by noter, either among actors' role evaluations or
 * in an evaluation pack's category elements. The GetResponse overloads wrap the hit with its actor
 * or category type, while FindRoleNote and FindCategoryNote return the bare EvaluatedItem. Each
 * method returns null when nothing matches.
 */
using Common.SharedObject.PersonBases;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class EvaluatedRoleFinder : IEvaluatedItemFinder
    {
        public RolEvaluatedItemResponse GetResponse(List<Actor> actors, Guid noteId)
        {
            RolEvaluatedItemResponse response = null;
            // The loop does not stop at a hit, so when several actors hold the same note Id, the
            // last actor's item is returned.
            foreach (var actor in actors)
            {
                var foundItem = actor.EvaluateElement?.Items.FirstOrDefault(a => a.Id == noteId);
                if (foundItem != null)
                {
                    response = new RolEvaluatedItemResponse(foundItem) { Person = actor };
                }
            }
            return response;
        }

        public EvaluatedItemFilm GetResponse(EvaluatePack evaluate, Guid noteId)
        {
            EvaluatedItemFilm response = null;
            // Category elements are scanned in order, and the last element holding the note sets
            // the Type.
            foreach (var element in evaluate.EvaluateElements)
            {
                var foundItem = element.Items?.FirstOrDefault(a => a.Id == noteId);
                if (foundItem != null)
                {
                    response = new EvaluatedItemFilm(foundItem) { Type = element.Type };
                }
            }
            return response;
        }

        public EvaluatedItemFilm GetResponse(EvaluatePack evaluate, string noter, EvaluateElementType type)
        {
            // Only the first element of the requested type is searched; when no such element
            // exists, the ?. yields null.
            var foundItem = evaluate.EvaluateElements
                .FirstOrDefault(a => a.Type == type)?.Items.FirstOrDefault(a => a.Noter == noter);
            return foundItem == null ? null : new EvaluatedItemFilm(foundItem) { Type = type };
        }

        public EvaluatedItem FindRoleNote(List<Actor> actors, Guid noteId)
        {
            EvaluatedItem response = null;
            foreach (var actor in actors)
            {
                var foundItem = actor.EvaluateElement?.Items.FirstOrDefault(a => a.Id == noteId);
                if (foundItem != null)
                {
                    response = foundItem;
                }
            }
            return response;
        }

        public EvaluatedItem FindCategoryNote(EvaluatePack evaluate, Guid noteId)
        {
            EvaluatedItem response = null;
            // Elements with null Items are skipped, and as above a later match replaces an earlier
            // one.
            foreach (var element in evaluate.EvaluateElements)
            {
                var foundItem = element.Items?.FirstOrDefault(a => a.Id == noteId);
                if (foundItem != null)
                {
                    response = foundItem;
                }
            }
            return response;
        }
    }
}
