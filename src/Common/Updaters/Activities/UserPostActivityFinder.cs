/*
 * Finds a user's post activity by post id; only UserPostData entries can match, and a null list
 * yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class UserPostActivityFinder : IUserPostActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, String userPostId)
        {
            return activities == null ? null : activities.FirstOrDefault(a => ActivityPredicate(a, userPostId));
        }

        public bool ActivityPredicate(ActivityData activity, String userPostId)
        {
            var postActivity = activity as UserPostData;
            if (postActivity != null)
            {
                return postActivity.UserPostId == userPostId;
            }

            return false;
        }
    }
}
