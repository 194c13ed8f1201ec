/*
 * Removes a user's like-on-series activity once the series has no like from the activity's liker.
 * Only the series is looked up, and a missing series throws. An unknown activity id or a remaining
 * like returns false; otherwise the activity is removed and true is returned.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System.Linq;
using Common.Providers;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class LikeOnSeriesActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;

            if (!(activity is LikeOnSeriesData LikeOnSeriesActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnSeriesActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(LikeOnSeriesActivity.SeriesId);
            }

            // Any like by LikerId on the series keeps the activity, not only one particular like.
            var like = series.Likes?.FirstOrDefault(a => a.Liker == LikeOnSeriesActivity.LikerId);
            if (like != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == LikeOnSeriesActivity.Id);
            return true;
        }
    }
}
