/*
 * Removes a user's like-on-season activity when the season holds no like from the activity's
 * liker. Delete finds the activity by id, requires LikeOnSeasonData, and resolves the series and
 * then the season, throwing if either is absent. It returns false for an unknown id or a remaining
 * like. Otherwise it removes every activity with that id and returns true.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System.Linq;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class LikeOnSeasonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;

            if (!(activity is LikeOnSeasonData LikeOnSeasonActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnSeasonActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(LikeOnSeasonActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnSeasonActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(LikeOnSeasonActivity.SeriesId, LikeOnSeasonActivity.SeasonId);
            }

            // Matching is by Liker, and a null Likes list counts as no like, which leads to
            // removal.
            var like = season.Likes?.FirstOrDefault(a => a.Liker == LikeOnSeasonActivity.LikerId);
            if (like != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == LikeOnSeasonActivity.Id);
            return true;
        }
    }
}
