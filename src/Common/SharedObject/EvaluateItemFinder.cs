/*
 * Looks up one movie's notes by Guid: category notes in its LocalCritics and role notes in its
 * actors. The search itself is delegated to an IEvaluatedItemFinder; either lookup gives null when
 * the source collection is null.
 */
using System;
using Common.Containers;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.SharedObject
{
    public class EvaluateItemFinder : IEvaluateItemFinder
    {
        private readonly Cinema _movie;
        private readonly IEvaluatedItemFinder _evaluatedItemFinder;

        public EvaluateItemFinder(Cinema movie)
        {
            _movie = movie ?? throw new ArgumentNullException(nameof(movie));
            // Resolved from the shared Unity container once per instance, so the container must
            // already hold an IEvaluatedItemFinder registration.
            _evaluatedItemFinder = UnityContainerCommon.GetContainer().Resolve<IEvaluatedItemFinder>();
        }

        public EvaluatedItem FindCategory(Guid evaluteId)
        {
            return _movie.LocalCritics == null ? null : _evaluatedItemFinder.FindCategoryNote(_movie.LocalCritics, evaluteId);
        }

        public EvaluatedItem FindRole(Guid evaluteId)
        {
            return _movie.Actors == null ? null : _evaluatedItemFinder.FindRoleNote(_movie.Actors, evaluteId);
        }
    }
}
