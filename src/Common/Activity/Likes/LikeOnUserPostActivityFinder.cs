/*
 * Matches only LikeOnUserPostData with the same UserPostId and LikerId. Other like types never
 * match.
 */
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class LikeOnUserPostActivityFinder : LikeOnEnityActivityFinder
    {
        public override bool ActivityPredicate(ActivityData activity, string userPostId, string likerId)
        {
            var activityExtrable = activity as LikeOnUserPostData;
            return activityExtrable != null && activityExtrable.UserPostId == userPostId && activityExtrable.LikerId == likerId;
        }

    }
}
