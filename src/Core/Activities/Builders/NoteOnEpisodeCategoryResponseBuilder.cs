/*
 * Builds the feed response for an activity in which a user noted a category of an episode. It
 * casts the shared activity data to its episode-category form, loads the series and the noting
 * user through the base class's bulk loaders, walks down to the season and episode by id, and then
 * finds the category note among the episode's local critics. Each missing link throws before the
 * response is created, so a stale activity yields an exception rather than a partial response.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class NoteOnEpisodeCategoryResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public NoteOnEpisodeCategoryResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            // The base class holds activity data of the general type, so a builder handed any
            // other activity kind stops here with InvalidCastException.
            var localActivity = this.ActivityData as NoteOnEpisodeCategoryData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var seriesLoader = this.GetSeriesLoader();
            var userLoader = this.GetUserLoader();

            // The loader returns a general entity, so the as-cast makes an entity of another type
            // fail the same way as a missing id.
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Series;
            if (series == null)
            {
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.CategoryNoterId} does longer exist");
            }

            // Seasons or Episodes may be null, and the null-conditional sends that case into the
            // same not-found exception as an unknown id.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
            {
                throw new Exception($"season with {localActivity.SeasonId} id's of series {series.Id} does longer exist");
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);
            if (episode == null)
            {
                throw new Exception($"episode with {localActivity.EpisodeId} id's of season {season.Id} of series {series.Id} does longer exist");
            }

            // The finder is resolved from the container on each call and looks the note up by its
            // id within the episode's local critics only.
            var categoryNote = this.Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
            {
                throw new Exception($"activity with {localActivity.CategoryNoteId} exist but related categoryNote does longer exist");
            }

            // Notes is derived from the episode's local critics and the found note's Type, which
            // is why a null note must already have been rejected above; Photos passes the note's
            // own photos through ToRandom.
            var response = new NoteOnEpisodeCategoryNoteResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Season = SeasonDataReducer.GetSeason(season),
                Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, user),
                CategoryNote = this.Container.Resolve<IEvaluatedFilmWithImageFactory>().Create(categoryNote),
                Notes = this.Container.Resolve<IBasicEvaluatedItemsProvider>().GetEvaluatedItems(episode.LocalCritics, categoryNote.Type),
                CategoryNoter = UserDataReducer.GetUser(user),
                Photos = Evrifen.Service.Utilities.Utility.ToRandom(categoryNote.Photos)
            };
            return response;
        }
        #endregion
    }
    
}
