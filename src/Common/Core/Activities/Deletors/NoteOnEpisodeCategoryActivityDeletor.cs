/*
 * Removes a user's note-on-episode-category activity when the category note it refers to can no
 * longer be found. Delete finds the activity by id, requires NoteOnEpisodeCategoryData, and walks
 * series, season and episode through the resolved ISeriesProvider, throwing when one of them is
 * missing. The note itself is searched for in the episode's LocalCritics through a resolved
 * IEvaluatedItemFinder instead of a direct list lookup. A found note returns false; otherwise the
 * activity is removed and true is returned.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Linq;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class NoteOnEpisodeCategoryActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;            

            if (!(activity is NoteOnEpisodeCategoryData NoteOnEpisodeCategoryActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(NoteOnEpisodeCategoryActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(NoteOnEpisodeCategoryActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == NoteOnEpisodeCategoryActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(NoteOnEpisodeCategoryActivity.SeriesId, NoteOnEpisodeCategoryActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == NoteOnEpisodeCategoryActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(NoteOnEpisodeCategoryActivity.SeriesId, NoteOnEpisodeCategoryActivity.SeasonId, NoteOnEpisodeCategoryActivity.EpisodeId);
            }

            // The finder, like the provider, is resolved from Container on each call, so the
            // registration in place at call time is used. A non-null result means the note still
            // exists.
            var categoryNote = Container.Resolve<Common.SharedObject.Conversations.IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, NoteOnEpisodeCategoryActivity.CategoryNoteId);
            if (categoryNote != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == NoteOnEpisodeCategoryActivity.Id);
            return true;
        }
    }
}
