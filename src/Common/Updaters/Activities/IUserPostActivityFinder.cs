/*
 * Finder contract keyed by user post id: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface IUserPostActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, string userPostId);

        Boolean ActivityPredicate(ActivityData activity, string userPostId);
    }
}
