/*
 * Matches critic activities by critic id. Activities that do not implement IActivityCritic never
 * match, and a null list yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public class CriticOnEntityActivityFinder : ICriticOnEntityActivityFinder
    {
        /// <summary>
        /// Returns the first activity in list order whose critic id matches, so with duplicates the
        /// earliest entry wins.
        /// </summary>
        public ActivityData Find(IEnumerable<ActivityData> activities, Guid criticId)
        {
            return activities == null ? null : activities.FirstOrDefault(a => ActivityPredicate(a, criticId));
        }

        public bool ActivityPredicate(ActivityData activity, Guid criticId)
        {
            var criticActivity = activity as IActivityCritic;
            if (criticActivity != null)
            {
                return criticActivity.CriticId == criticId;
            }

            return false;
        }
    }
}
