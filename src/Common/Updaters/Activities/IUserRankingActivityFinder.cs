/*
 * Finder contract keyed by user ranking id: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity against that id.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface IUserRankingActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, String userRankingId);

        Boolean ActivityPredicate(ActivityData activity, String userRankingId);
    }
}
