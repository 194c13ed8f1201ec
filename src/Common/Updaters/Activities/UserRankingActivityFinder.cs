/*
 * Finds a user's ranking activity by ranking id, in list order; only UserRankingData entries can
 * match, and a null list yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class UserRankingActivityFinder : IUserRankingActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, String userRankingId)
        {
            return activities == null ? null : activities.FirstOrDefault(a => ActivityPredicate(a, userRankingId));
        }

        public bool ActivityPredicate(ActivityData activity, String userRankingId)
        {
            var rankingPostActivity = activity as UserRankingData;
            if (rankingPostActivity != null)
            {
                return rankingPostActivity.UserRankingId == userRankingId;
            }

            return false;
        }
    }
}
