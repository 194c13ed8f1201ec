/*
 * Removes a user's record of liking a critic on an episode once the critic is deleted or the like
 * is withdrawn. Delete finds the activity by id in user.Activities and walks series, season and
 * episode using the ISeriesProvider resolved from Container. It throws a not-exist exception for
 * whichever level is missing, then checks the critic and its likes. It returns true only when it
 * has removed the activity.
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

    public class LikeOnCriticEpisodeActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
            {
                return false;
            }

            var LikeOnCriticEpisodeActivity = activity as LikeOnCriticEpisodeData;
            if (LikeOnCriticEpisodeActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnCriticEpisodeActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(LikeOnCriticEpisodeActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnCriticEpisodeActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(LikeOnCriticEpisodeActivity.SeriesId, LikeOnCriticEpisodeActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == LikeOnCriticEpisodeActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(LikeOnCriticEpisodeActivity.SeriesId, LikeOnCriticEpisodeActivity.SeasonId, LikeOnCriticEpisodeActivity.EpisodeId);
            }

            // With the critic gone its likes are gone too, so the activity is removed without
            // looking at Likes.
            var critic = episode.Critics?.Find(a => a.Id == LikeOnCriticEpisodeActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == LikeOnCriticEpisodeActivity.Id);
                return true;
            }

            // Likes are matched by Liker, not by an id, so any like left by the same liker keeps
            // the activity. For example, if that liker's like is still in critic.Likes, the result
            // is false.
            var like = critic.Likes?.FirstOrDefault(a => a.Liker == LikeOnCriticEpisodeActivity.Liker);
            if (like != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == LikeOnCriticEpisodeActivity.Id);
            return true;
        }
    }
}
