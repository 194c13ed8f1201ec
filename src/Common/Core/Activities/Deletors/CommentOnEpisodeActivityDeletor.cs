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

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;            

            if (!(activity is CommentOnEpisodeData CommentOnEpisodeActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnEpisodeActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(CommentOnEpisodeActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnEpisodeActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CommentOnEpisodeActivity.SeriesId, CommentOnEpisodeActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == CommentOnEpisodeActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(CommentOnEpisodeActivity.SeriesId, CommentOnEpisodeActivity.SeasonId, CommentOnEpisodeActivity.EpisodeId);
            }

            var r = episode.Comments?.FirstOrDefault(a => a.Id == CommentOnEpisodeActivity.CommentId);
            if (r != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == CommentOnEpisodeActivity.Id);
            return true;
        }
    }
}
