/*
 * Removes a user's activity entry for a like on an episode category note, only once that liker's
 * like is gone. Delete finds and type-checks the activity, then walks series, season and episode
 * via the resolved series provider. It asks the resolved item finder for the category note
 * response among the episode's local critics. The response's Likes decide the outcome. Missing
 * series, season or episode throw.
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
    /// Used to delete like on episode category activity
    /// </summary>
    public class LikeOnEpisodeCategoryActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // With a null Activities list, activity is null and false is returned, so the
            // RemoveAll calls below never meet a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            // A matching id on another activity type throws rather than returning false.
            if (!(activity is LikeOnEpisodeCategoryNoteData LikeOnEpisodeCategoryActivity))
                throw new InvalidCastException(nameof(activity));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnEpisodeCategoryActivity.SeriesId);
            if (series is null)
                throw new MovieNotExistException(LikeOnEpisodeCategoryActivity.SeriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnEpisodeCategoryActivity.SeasonId);
            if (season is null)
                throw new SeasonNotExistException(LikeOnEpisodeCategoryActivity.SeriesId, LikeOnEpisodeCategoryActivity.SeasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == LikeOnEpisodeCategoryActivity.EpisodeId);
            if (episode is null)
                throw new EpisodeNotExistException(LikeOnEpisodeCategoryActivity.SeriesId, LikeOnEpisodeCategoryActivity.SeasonId, LikeOnEpisodeCategoryActivity.EpisodeId);

            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, LikeOnEpisodeCategoryActivity.CategoryNoteId);
            // No response means the category note is gone, so the like cannot remain and the
            // activity is removed directly.
            if (response is null)
            {
                user.Activities.RemoveAll(a => a.Id == LikeOnEpisodeCategoryActivity.Id);
                return true;
            }

            // Likes are matched by liker, not by like id: any like from this LikerId on the
            // response keeps the activity and returns false.
            if (response.Likes?.FirstOrDefault(a => a.Liker == LikeOnEpisodeCategoryActivity.LikerId) != null)
                return false;

            // RemoveAll removes all entries with this id, including duplicates.
            user.Activities.RemoveAll(a => a.Id == LikeOnEpisodeCategoryActivity.Id);

            return true;
        }
    }
}
