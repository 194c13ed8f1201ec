/*
 * Matches only LikeOnMovieData, including types derived from it, with the same MovieId and
 * LikerId. Likes on other entities never match, even when their ids are equal.
 */
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class LikeOnMovieActivityFinder : LikeOnEnityActivityFinder
    {
        public override bool ActivityPredicate(ActivityData activity, string movieId, string likerId)
        {
            var activityExtrable = activity as LikeOnMovieData;
            return activityExtrable != null && activityExtrable.MovieId == movieId && activityExtrable.LikerId == likerId;
        }

    }
}
