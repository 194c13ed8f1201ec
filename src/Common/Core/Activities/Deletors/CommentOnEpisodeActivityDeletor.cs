/*
 * Removes a user's comment-on-episode activity when the episode comment it refers to is gone.
 * Delete looks the activity up by id, requires it to be CommentOnEpisodeData, and walks series,
 * season and episode through the ISeriesProvider resolved from Container. A missing level throws,
 * and an existing comment returns false and keeps the activity. Otherwise every activity with that
 * id is removed and true is returned.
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
    public class CommentOnEpisodeActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            // A null Activities list or an unknown id both yield false without changing anything.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;            

            if (!(activity is CommentOnEpisodeData commentOnEpisodeData))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(commentOnEpisodeData.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(commentOnEpisodeData.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == commentOnEpisodeData.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(commentOnEpisodeData.SeriesId, commentOnEpisodeData.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == commentOnEpisodeData.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(commentOnEpisodeData.SeriesId, commentOnEpisodeData.SeasonId, commentOnEpisodeData.EpisodeId);
            }

            // A comment that is still present means the activity is still valid, so false is
            // returned and the list stays as it is.
            var comment = episode.Comments?.FirstOrDefault(a => a.Id == commentOnEpisodeData.CommentId);
            if (comment != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == commentOnEpisodeData.Id);
            return true;
        }
    }
}
