/*
 * Removes a user's activity for liking a series-level critic once the critic is deleted or the
 * liker's like is gone. Delete finds the activity by id and loads the series through the
 * ISeriesProvider resolved from Container. It throws SeriesNotExistException if the series is
 * missing. It then checks the series' critics and the critic's likes.
 */
namespace Common.Core.Activities.Deletors
{
    using System;
    using System.Linq;

    using Common.Datas.CollectionFactories.Activities;
    using Common.Exceptions;
    using Common.Providers._Series;
    using Common.SharedObject.Conversations;

    using Unity;

    public class LikeOnCriticSeriesActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // A missing activity or a null Activities list returns false. A still-present like
            // also returns false, so false alone does not tell the two cases apart.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
            {
                return false;
            }

            var LikeOnCriticSeriesActivity = activity as LikeOnCriticSeriesData;
            if (LikeOnCriticSeriesActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnCriticSeriesActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(LikeOnCriticSeriesActivity.SeriesId);
            }

            var critic = series.Critics?.Find(a => a.Id == LikeOnCriticSeriesActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == LikeOnCriticSeriesActivity.Id);
                return true;
            }

            var like = critic.Likes?.FirstOrDefault(a => a.Liker == LikeOnCriticSeriesActivity.Liker);
            if (like != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == LikeOnCriticSeriesActivity.Id);
            return true;
        }
    }
}
