/*
 * Locates the activity tied to a comment Guid within a sequence, and exposes the match test used
 * for a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface ICommentActivityFinder
    {
         ActivityData Find(IEnumerable<ActivityData> activities,Guid commentId);
         bool ActivityPredicate(ActivityData activity,Guid commentId);
    }
}
