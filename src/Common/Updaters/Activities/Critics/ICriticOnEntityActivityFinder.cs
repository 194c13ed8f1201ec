/*
 * Finder contract keyed by critic id: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity against the same id.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnEntityActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid criticId);

        bool ActivityPredicate(ActivityData activity, Guid criticId);
    }
}
