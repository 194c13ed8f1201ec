/*
 * Finder contract keyed by movie id: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface IMovieActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, String movieId);

        Boolean ActivityPredicate(ActivityData activity, String movieId);
    }
}
