/*
 * Removes a user's like-on-episode activity once the liker no longer has a like on that episode.
 * Delete finds the activity by id, requires LikeOnEpisodeData, and walks series, season and
 * episode through the resolved ISeriesProvider, throwing when any of them is missing. The outcome
 * then depends on the episode's Likes: a match keeps the activity and returns false, and no match
 * removes it and returns true.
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
    public class LikeOnEpisodeActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;
            
            if (!(activity is LikeOnEpisodeData LikeOnEpisodeActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnEpisodeActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(LikeOnEpisodeActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnEpisodeActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(LikeOnEpisodeActivity.SeriesId, LikeOnEpisodeActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == LikeOnEpisodeActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(LikeOnEpisodeActivity.SeriesId, LikeOnEpisodeActivity.SeasonId, LikeOnEpisodeActivity.EpisodeId);
            }

            // Likes are matched by liker rather than by a like id, so any like from LikerId on
            // this episode keeps the activity; for example, if a like from liker u7 is still
            // present, the method returns false.
            var like = episode.Likes?.FirstOrDefault(a => a.Liker == LikeOnEpisodeActivity.LikerId);
            if (like != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == LikeOnEpisodeActivity.Id);

            return true;
        }
    }
}
