/*
 * Finder contract keyed by both critic id and liker: Find selects one ActivityData from a
 * sequence, and ActivityPredicate tests a single activity with the same pair.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public interface ILikeCriticOnEntityActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid criticId, String likerId);

        bool ActivityPredicate(ActivityData activity, Guid criticId, String likerId);
    }
}
