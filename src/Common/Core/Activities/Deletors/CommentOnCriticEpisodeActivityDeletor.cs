/*
 * Removes one comment-on-critic activity from a user's activity list once the comment it points to
 * no longer exists. Delete finds the activity by id and checks its type, then walks series,
 * season, episode, critic and comment through the ISeriesProvider resolved from Container. A
 * missing series, season or episode throws. A missing critic or comment removes the activity and
 * returns true, while a comment that is still present leaves the list unchanged and returns false.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Linq;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class CommentOnCriticEpisodeActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            // A null Activities list is handled like an unknown id: the method returns false and
            // removes nothing.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;

            // An activity with this id but another type throws rather than returning false, so
            // this deletor only ever handles CommentOnCriticEpisodeData.
            if (!(activity is CommentOnCriticEpisodeData CommentOnCriticEpisodeActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnCriticEpisodeActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CommentOnCriticEpisodeActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnCriticEpisodeActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CommentOnCriticEpisodeActivity.SeriesId, CommentOnCriticEpisodeActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == CommentOnCriticEpisodeActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(CommentOnCriticEpisodeActivity.SeriesId, CommentOnCriticEpisodeActivity.SeasonId, CommentOnCriticEpisodeActivity.EpisodeId);
            }

            // When the critic is gone there is nowhere to look up the comment, so the activity is
            // removed without checking CommentId.
            EvaluatedItem critic = episode.Critics?.Find(a => a.Id == CommentOnCriticEpisodeActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == CommentOnCriticEpisodeActivity.Id);
                return true;
            }

            var comment = critic.Comments?.FirstOrDefault(a => a.Id == CommentOnCriticEpisodeActivity.CommentId);
            if (comment != null)
                return false;

            // RemoveAll drops every activity sharing this id, so duplicates go too; for example,
            // ids [a1, a2, a2] become [a1].
            user.Activities.RemoveAll(a => a.Id == CommentOnCriticEpisodeActivity.Id);
            return true;
        }
    }
}
