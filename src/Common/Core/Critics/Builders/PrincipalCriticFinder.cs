/*
 * Chooses the one critic that best represents a user's critic items, in priority order. It takes
 * the first General item, else the first item with a comment, else a Category item picked by
 * preferred category, else the first item. The category finder is resolved once, in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Critics.Models;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class PrincipalCriticFinder : IPrincipalCriticFinder
    {
        private readonly ICategoryEvaluatedElementFinder _categoryEvaluatedElementFinder;

        public PrincipalCriticFinder()
        {
            _categoryEvaluatedElementFinder =
                UnityContainerCommon.GetContainer().Resolve<ICategoryEvaluatedElementFinder>();
        }


        public Models.CriticItemResponse Find(List<Models.CriticItemResponse> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            if (items.Any(a => a.Type == CriticItemType.General))
            {
                return items.FirstOrDefault(a => a.Type == CriticItemType.General);
            }

            // Every item reaching this check must have a non-null Critic.
            if (items.Any(a => !Utility.IsNullOrEmpty(a.Critic.Comment)))
            {
                return items.FirstOrDefault(a => !Utility.IsNullOrEmpty(a.Critic.Comment));
            }

            if (items.Any(a => a.Type == CriticItemType.Category))
            {
                // The cast throws unless every Category item's Critic is an EvaluatedItemFilm.
                var list = items.Where(a => a.Type == CriticItemType.Category).Select(a => a.Critic).Cast<EvaluatedItemFilm>()
                    .ToList();
                // Preference order is Scenario, Comedy, ActionEffect, Romance, and then any other
                // type.
                var category = _categoryEvaluatedElementFinder.Find(list, EvaluateElementType.Scenario,
                    EvaluateElementType.Comedy, EvaluateElementType.ActionEffect, EvaluateElementType.Romance);
                // The chosen rating is matched back to its response by Id.
                return items.FirstOrDefault(a => a.Critic.Id == category.Id);
            }

            // Reached only when there are no General, commented or Category items; returns null
            // for an empty list.
            return items.FirstOrDefault();
        }
    }
}
