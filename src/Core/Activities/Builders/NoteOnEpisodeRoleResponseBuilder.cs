/*
 * Builds the feed response for an activity in which a user noted an actor's role in an episode.
 * After the same series, user, season and episode lookups as the category builder, it asks a role
 * finder for the user's liked role on that episode, then finds the role note among the episode's
 * actors. The response photos merge the note's own photos with the episode photos tagged with the
 * liked role's actor. A missing liked role is logged and gives a null result, while every other
 * missing link throws.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ESeries;
using Unity;


namespace Common.Core.Activities.Builders
{
    public class NoteOnEpisodeRoleResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public NoteOnEpisodeRoleResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            var localActivity = this.ActivityData as NoteOnEpisodeRoleData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var seriesLoader = this.GetSeriesLoader();
            var userLoader = this.GetUserLoader();

            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Series;
            if (series == null)
            {
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.RoleNoterId} does longer exist");
            }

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

            // roleLiked is used only for its Actor, whose id selects the episode photos further
            // down.
            var roleLiked = this.Container.Resolve<IEpisodeRoleItemFinder>().Find(user, localActivity.SeriesId, localActivity.SeasonId, localActivity.EpisodeId, localActivity.RoleNote);

            if (roleLiked == null)
            {
                this.Logger.Error($"activity with {localActivity.RoleNote} exist but related categoryNote does longer exist");
                // Here callers receive null instead of an exception, so any code consuming this
                // builder's result must handle a null response.
                return null;
            }

            var roleNote = this.Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, localActivity.RoleNote);
            if (roleNote == null)
            {
                throw new Exception($"user {localActivity.RoleNoterId} has not note on episode {localActivity.EpisodeId} - season {localActivity.SeasonId} - series {localActivity.SeriesId}");
            }

            // A liked role without an actor passes a null id to the photo provider.
            var photos = this.Container.Resolve<IItemRolePhotosProvider>().GetPhotos(episode, roleLiked.Actor?.Id);
            // Union keeps each photo once by the photo type's equality. For example, note photos
            // {A, B} and actor photos {B, C} give {A, B, C}. When the note has no photos, the
            // actor's photos are used on their own.
            var finalPhotos = roleNote.Photos?.Union(photos).ToList() ?? photos;

            // Notes for a role come from GetRoleEvaluatedItems keyed by the role note's Id,
            // whereas the category builders key by the note's Type.
            var response = new NoteOnEpisodeRoleNoteResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Season = SeasonDataReducer.GetSeason(season),
                Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, user),
                RoleNote = roleNote,
                Notes = this.Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(episode.Actors, roleNote.Id),
                Photos = Evrifen.Service.Utilities.Utility.ToRandom(finalPhotos),
                RoleNoter = UserDataReducer.GetUser(user)
            };
            return response;
        }
        #endregion
    }
    
}
