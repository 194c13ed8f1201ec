/*
 * Finds, in an activity list, the first comment activity whose CommentId equals a given Guid. A
 * null list or no match gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class CommentActivityFinder : ICommentActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, Guid commentId)
        {
            if (activities == null)
            {
                return null;
            }

            return activities.FirstOrDefault(a => ActivityPredicate(a, commentId));
        }

        /// <summary>
        /// Only activities that implement IExtrableComment can match. Any other activity is
        /// skipped, even when the Guid is Guid.Empty.
        /// </summary>
        public bool ActivityPredicate(ActivityData activity, Guid commentId)
        {
            var commentActivity = activity as IExtrableComment;
            return commentActivity != null && commentActivity.CommentId == commentId;
        }
    }
}
