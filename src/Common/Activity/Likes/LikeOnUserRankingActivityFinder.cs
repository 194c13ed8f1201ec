/*
 * Matches only LikeOnUserRankingData with the same UserRankingId and LikerId. Other like types
 * never match.
 */
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class LikeOnUserRankingActivityFinder : LikeOnEnityActivityFinder
    {
        public override bool ActivityPredicate(ActivityData activity, string userRankingId, string likerId)
        {
            var activityExtrable = activity as LikeOnUserRankingData;
            return activityExtrable != null && activityExtrable.UserRankingId == userRankingId && activityExtrable.LikerId == likerId;
        }

    }
}
