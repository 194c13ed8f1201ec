/*
 * Removes a user's activity entry for a comment on an episode role note, only when the referenced
 * comment has disappeared. Delete resolves the activity from the user's list, then descends
 * series, season and episode via the resolved series provider. It looks up the role note response
 * among the episode's actors through the resolved item finder. Whether the activity is deleted
 * depends on that response and its comments.
 */
using System;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers._Series;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Activities.Deletors
{
    /// <summary>
    /// Used to delete comment on episode role activity
    /// </summary>
    public class CommentOnEpisodeRoleActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // A null Activities list yields no activity and an early false, which keeps the later
            // RemoveAll calls off a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            // A matching id on a different activity type is treated as an error, not as "not
            // found".
            if (!(activity is CommentOnEpisodeRoleNoteData CommentOnEpisodeRoleActivity))
                throw new InvalidCastException(nameof(activity));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnEpisodeRoleActivity.SeriesId);
            if (series is null)
                throw new MovieNotExistException(CommentOnEpisodeRoleActivity.SeriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnEpisodeRoleActivity.SeasonId);
            if (season is null)
                throw new SeasonNotExistException(CommentOnEpisodeRoleActivity.SeriesId, CommentOnEpisodeRoleActivity.SeasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == CommentOnEpisodeRoleActivity.EpisodeId);
            if (episode is null)
                throw new EpisodeNotExistException(CommentOnEpisodeRoleActivity.SeriesId, CommentOnEpisodeRoleActivity.SeasonId, CommentOnEpisodeRoleActivity.EpisodeId);

            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, CommentOnEpisodeRoleActivity.RoleNote);
            // When the role note response is absent, the whole note is gone, so the activity is
            // removed without looking for the comment.
            if (response is null)
            {
                user.Activities.RemoveAll(a => a.Id == CommentOnEpisodeRoleActivity.Id);
                return true;
            }

            // Example: while comment c3 is still listed on the response, the activity is kept and
            // false is returned; after c3 is removed, the next call removes the activity.
            if (response.Comments?.FirstOrDefault(a => a.Id == CommentOnEpisodeRoleActivity.CommentId) != null)
                return false;

            // RemoveAll removes every entry with this id, not just the first.
            user.Activities.RemoveAll(a => a.Id == CommentOnEpisodeRoleActivity.Id);

            return true;
        }
    }
}
