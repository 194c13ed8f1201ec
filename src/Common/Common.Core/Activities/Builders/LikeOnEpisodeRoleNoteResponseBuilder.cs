using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;
using NLog;

namespace Common.Core.Activities.Builders
{
    /// <summary>
    /// Builds the feed response for a like placed on a user's note about a role in a series
    /// episode. The series, season, episode, note and like must all still be found, or the activity
    /// cannot be shown.
    /// </summary>
    public class LikeOnEpisodeRoleNoteResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnEpisodeRoleNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            // Only LikeOnEpisodeRoleNoteData is handled. Any other activity type is rejected here,
            // before any loader is touched.
            var localActivity = ActivityData as LikeOnEpisodeRoleNoteData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            // The series, the role noter and the liker come from the bulk loaders. A missing
            // entity throws, because the response cannot be built without it.
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as SharedObject.ESeries.Series;

            if (series == null)
            {
                throw new Exception(string.Format("series with {0} does longer exist", localActivity.SeriesId));
            }

            var roleNoter = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations;

            if (roleNoter == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.RoleNoterId));
            }

            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (liker == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.LikerId));
            }

            // A null Seasons or Episodes collection gives null here, so it ends in the same
            // exception as an unknown id.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);

            if (season == null)
            {
                throw new Exception(string.Format("season with {0} id's of series {1} does longer exist", localActivity.SeasonId, series.Id));
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);

            if (episode == null)
            {
                throw new Exception(string.Format("episode with {0} id's of season {1} of series {2} does longer exist", localActivity.EpisodeId, season.Id, series.Id));
            }

            // The note is looked up among the episode's actors by the activity's RoleNote. No
            // match means the note was removed.
            var roleResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episode.Actors, localActivity.RoleNote);

            if (roleResponse == null)
            {
                throw new Exception(string.Format("user {0} has not note on episode {1} - season {2} - series {3}", localActivity.RoleNoterId, localActivity.EpisodeId, localActivity.SeasonId, localActivity.SeriesId));
            }

            var roleLiked = Container.Resolve<IEpisodeRoleItemFinder>().Find(roleNoter, localActivity.SeriesId, localActivity.SeasonId, localActivity.EpisodeId, localActivity.RoleNote);

            // Only the like made by this activity's liker counts. If it has been withdrawn, the
            // activity is stale.
            var like = roleResponse.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);
            if (like != null)
            {
                var localPhotos = Container.Resolve<IItemRolePhotosProvider>().GetPhotos(episode, roleLiked.Actor?.Id);
                // Union joins the note's own photos with the episode's role photos and drops
                // duplicates. If the note has no photo list, only the episode photos are used.
                var summaryPhotos = roleResponse.Photos?.Union(localPhotos).ToList() ?? localPhotos;
                return new LikeOnEpisodeRoleNoteResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Liker = liker.GetUser(),
                    Series = series.GetSeries(),
                    Season = season.GetSeason(),
                    Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, roleNoter),
                    Photos = summaryPhotos.ToRandom(),
                    RoleNoter = roleNoter.GetUser(),
                    Like = like,
                    RoleNote = roleResponse,
                    Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(episode.Actors, roleResponse.Id)
                };
            }

            // A missing like is logged and null is returned, so the caller can skip this one
            // activity without failing the whole batch.
            Logger.Error(string.Format("activity with {0} exist but related like does longer exist", localActivity.LikeId));

            return null;
        }

        #endregion
    }
}
