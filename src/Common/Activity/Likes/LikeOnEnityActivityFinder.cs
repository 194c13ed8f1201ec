/*
 * Base finder for likes on whole entities. Find returns the first activity that the subclass's
 * ActivityPredicate accepts, or null for a null list or no match.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public abstract class LikeOnEnityActivityFinder : ILikeOnEntityActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, string elementId, string likerId)
        {
            if (activities == null)
            {
                return null;
            }

            return activities.FirstOrDefault(a => ActivityPredicate(a, elementId, likerId));
        }

        /// <summary>
        /// Each subclass decides which activity type and which two ids count as a match.
        /// </summary>
        public abstract bool ActivityPredicate(ActivityData activity, string elementId, string likerId);
    }
}
