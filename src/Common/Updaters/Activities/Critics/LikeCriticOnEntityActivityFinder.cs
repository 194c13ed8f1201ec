/*
 * Finds the like activity for a given critic and liker; only activities implementing
 * ILikeActivityCritic can match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public class LikeCriticOnEntityActivityFinder : ILikeCriticOnEntityActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, Guid criticId, string likerId)
        {
            return activities == null ? null : activities.FirstOrDefault(a => ActivityPredicate(a, criticId, likerId));
        }
        /// <summary>
        /// Both the critic id and the liker must match, so one liker's activity never matches
        /// another liker on the same critic.
        /// </summary>
        public bool ActivityPredicate(ActivityData activity, Guid criticId, string likerId)
        {
            var likeCriticActivity = activity as ILikeActivityCritic;
            if (likeCriticActivity != null)
            {
                return likeCriticActivity.CriticId == criticId && likeCriticActivity.Liker == likerId;
            }

            return false;
        }
    }
}
