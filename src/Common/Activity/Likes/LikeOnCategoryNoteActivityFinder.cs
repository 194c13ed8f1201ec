/*
 * Matches a like on a category note. The activity must implement ILikeCategoryNotable and carry
 * the same CategoryNoteId and LikerId.
 */
using System;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class LikeOnCategoryNoteActivityFinder : LikeOnItemNoteActivityFinder
    {
        public override bool ActivityPredicate(ActivityData activity, Guid categoryNoteId, string liker)
        {
            var activityExtrable = activity as ILikeCategoryNotable;
            // The liker test uses string ==, which is ordinal and case-sensitive, so "ab" and "AB"
            // count as different likers.
            return activityExtrable != null && activityExtrable.CategoryNoteId == categoryNoteId && activityExtrable.LikerId == liker;
        }
    }
}
