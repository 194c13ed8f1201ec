/*
 * Finder contract keyed by reaction Guid: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface IReactionActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid reactionId);

        Boolean ActivityPredicate(ActivityData activity, Guid reactionId);
    }
}
