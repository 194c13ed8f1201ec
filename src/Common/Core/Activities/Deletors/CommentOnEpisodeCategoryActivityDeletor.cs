/*
 * Removes a user's activity entry for a comment on an episode category note, but only once that
 * comment no longer exists in the series data. Delete finds the activity by id and checks its
 * type. It then walks series, season and episode through the resolved series provider. Last, it
 * asks the resolved item finder for the category note response among the episode's local critics.
 * The return value reports whether the activity was removed. Missing series, season or episode
 * throw rather than return false.
 */
using System;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers._Series;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Core.Activities.Deletors
{
    /// <summary>
    /// Used to delete comment on episode category activity
    /// </summary>
    public class CommentOnEpisodeCategoryActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // If Activities is null, activity is null here and the method returns false, so the
            // RemoveAll calls below never run on a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            // An entry with the matching id but a different activity type throws instead of
            // returning false.
            if (!(activity is CommentOnEpisodeCategoryNoteData CommentOnEpisodeCategoryActivity))
                throw new InvalidCastException(nameof(activity));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnEpisodeCategoryActivity.SeriesId);
            if (series is null)
                throw new MovieNotExistException(CommentOnEpisodeCategoryActivity.SeriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnEpisodeCategoryActivity.SeasonId);
            if (season is null)
                throw new SeasonNotExistException(CommentOnEpisodeCategoryActivity.SeriesId, CommentOnEpisodeCategoryActivity.SeasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == CommentOnEpisodeCategoryActivity.EpisodeId);
            if (episode is null)
                throw new EpisodeNotExistException(CommentOnEpisodeCategoryActivity.SeriesId, CommentOnEpisodeCategoryActivity.SeasonId, CommentOnEpisodeCategoryActivity.EpisodeId);

            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, CommentOnEpisodeCategoryActivity.CategoryNoteId);
            // With no response, the category note itself is gone, so its comments cannot exist and
            // the activity is dropped without checking them.
            if (response is null)
            {
                user.Activities.RemoveAll(a => a.Id == CommentOnEpisodeCategoryActivity.Id);
                return true;
            }

            // Example: an activity pointing at comment c7 returns false and stays while c7 is
            // still in the response; once c7 is gone, it is removed and true is returned.
            if (response.Comments?.FirstOrDefault(a => a.Id == CommentOnEpisodeCategoryActivity.CommentId) != null)
                return false;

            // RemoveAll drops every entry with this id, including duplicates.
            user.Activities.RemoveAll(a => a.Id == CommentOnEpisodeCategoryActivity.Id);

            return true;
        }
    }
}
