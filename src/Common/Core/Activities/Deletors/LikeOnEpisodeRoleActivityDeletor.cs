/*
 * Removes a user's activity entry for a like on an episode role note, only after that liker's like
 * is gone. Delete resolves the activity, descends series, season and episode through the resolved
 * series provider, and looks up the role note response among the episode's actors with the
 * resolved item finder. It returns true only when the activity was removed.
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
    /// Used to delete like on episode role activity
    /// </summary>
    public class LikeOnEpisodeRoleActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // A null Activities list gives a null activity and an early false, which protects the
            // RemoveAll calls below.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            // An entry with this id but another type throws instead of returning false.
            if (!(activity is LikeOnEpisodeRoleNoteData LikeOnEpisodeRoleActivity))
                throw new InvalidCastException(nameof(activity));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnEpisodeRoleActivity.SeriesId);
            if (series is null)
                throw new MovieNotExistException(LikeOnEpisodeRoleActivity.SeriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnEpisodeRoleActivity.SeasonId);
            if (season is null)
                throw new SeasonNotExistException(LikeOnEpisodeRoleActivity.SeriesId, LikeOnEpisodeRoleActivity.SeasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == LikeOnEpisodeRoleActivity.EpisodeId);
            if (episode is null)
                throw new EpisodeNotExistException(LikeOnEpisodeRoleActivity.SeriesId, LikeOnEpisodeRoleActivity.SeasonId, LikeOnEpisodeRoleActivity.EpisodeId);

            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, LikeOnEpisodeRoleActivity.RoleNote);
            // With no role note response, the like cannot exist, so the activity is removed
            // without checking Likes.
            if (response is null)
            {
                user.Activities.RemoveAll(a => a.Id == LikeOnEpisodeRoleActivity.Id);
                return true;
            }

            // Example: if user u1 still appears as Liker on the response, false is returned and
            // the activity stays; once u1's like is gone, the activity is removed.
            if (response.Likes?.FirstOrDefault(a => a.Liker == LikeOnEpisodeRoleActivity.LikerId) != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == LikeOnEpisodeRoleActivity.Id);

            return true;
        }
    }
}
