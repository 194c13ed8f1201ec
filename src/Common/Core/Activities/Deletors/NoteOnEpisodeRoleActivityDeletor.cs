/*
 * Removes a user's activity entry for a note on an episode role, only after the note response
 * itself has disappeared. Delete finds and type-checks the activity, then walks series, season and
 * episode via the resolved series provider. It asks the resolved item finder for the role note
 * response among the episode's actors. Unlike the comment and like cases, there is no inner
 * collection to check.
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
    /// Used to delete note on episode role activity
    /// </summary>
    public class NoteOnEpisodeRoleActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // A null Activities list makes activity null and returns false, so RemoveAll below
            // never runs on a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            // A matching id on another activity type throws rather than returning false.
            if (!(activity is NoteOnEpisodeRoleData NoteOnEpisodeRoleActivity))
                throw new InvalidCastException(nameof(activity));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(NoteOnEpisodeRoleActivity.SeriesId);
            if (series is null)
                throw new MovieNotExistException(NoteOnEpisodeRoleActivity.SeriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == NoteOnEpisodeRoleActivity.SeasonId);
            if (season is null)
                throw new SeasonNotExistException(NoteOnEpisodeRoleActivity.SeriesId, NoteOnEpisodeRoleActivity.SeasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == NoteOnEpisodeRoleActivity.EpisodeId);
            if (episode is null)
                throw new EpisodeNotExistException(NoteOnEpisodeRoleActivity.SeriesId, NoteOnEpisodeRoleActivity.SeasonId, NoteOnEpisodeRoleActivity.EpisodeId);

            var response = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, NoteOnEpisodeRoleActivity.RoleNote);
            // While the role note response still exists, the activity is kept and false is
            // returned; only a missing response lets deletion proceed.
            if (response != null)
                return false;

            // RemoveAll drops every entry with this id, including duplicates.
            user.Activities.RemoveAll(a => a.Id == NoteOnEpisodeRoleActivity.Id);
            return true;
        }
    }
}
