/*
 * Builds the response for an activity in which a user commented on another user's note about a
 * role in a series episode. The series and both users are read by id through the base class's bulk
 * loaders. The season, episode, role note and comment are then found inside the loaded series,
 * from the outside in. A missing series, user, season, episode or role note throws, while a
 * missing comment is only logged and yields null. The response combines reduced user and series
 * data, the episode built with the note author's global note, merged photos and the role's other
 * notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnEpisodeRoleNoteResponseBuilder: ActivityResponseBuilder
    {
        public CommentOnEpisodeRoleNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            // The "as" cast yields null rather than throwing for another activity type, so the
            // check turns a builder given the wrong activity into an InvalidCastException.
            var localActivity = ActivityData as CommentOnEpisodeRoleNoteData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            // A loader result that is null or not a Series is treated as a deleted series and
            // stops the build.
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Series;
            if (series == null)
            {
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            }
            var roleNoter = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations;
            if (roleNoter == null)
            {
                throw new Exception($"user with {localActivity.RoleNoterId} does longer exist");
            }
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
            {
                throw new Exception($"user with {localActivity.CommentatorId} does longer exist");
            }
            // Season and episode are not loaded separately; they are searched by id inside the
            // loaded series, and a null Seasons or Episodes list counts the same as no match.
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
            // The role item is found from the note author, the full id path and the role note
            // value; below, only its actor id is used, to fetch role photos.
            var roleItem = 
                Container
                    .Resolve<IEpisodeRoleItemFinder>()
                    .Find(roleNoter, localActivity.SeriesId, localActivity.SeasonId, localActivity.EpisodeId, localActivity.RoleNote);

            // The role note is resolved against the episode's actors; a result of any other
            // response type also ends here as null and throws.
            var roleNote = Container
                .Resolve<IEvaluatedItemFinder>()
                .GetResponse(episode.Actors, localActivity.RoleNote) as RolEvaluatedItemResponse;
            if (roleNote == null)
            {
                throw new Exception($"user {localActivity.RoleNoterId} has not note on episode {localActivity.EpisodeId} - season {localActivity.SeasonId} - series {localActivity.SeriesId}");

            }

            // Unlike the checks above, a missing comment is logged and returns null instead of
            // throwing.
            var comment = roleNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment != null)
            {
                var photos = Container.Resolve<IItemRolePhotosProvider>().GetPhotos(episode, roleItem.Actor?.Id);
                // Union drops duplicates and keeps the note's own photos first: note photos [a, b]
                // and role photos [b, c] give [a, b, c]. When the note has no photo list, the role
                // photos are used alone.
                var newPhotos = roleNote.Photos?.Union(photos).ToList() ?? photos;
                var response = new CommentOnEpisodeRoleNoteResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Commentator = UserDataReducer.GetUser(commentator),
                    Series = SeriesDataReducer.GetSeries(series),
                    Season = SeasonDataReducer.GetSeason(season),
                    Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, roleNoter),
                    Photos = newPhotos.ToRandom(), RoleNoter = UserDataReducer.GetUser(roleNoter), Comment = comment, RoleNote = roleNote,
                    Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(episode.Actors, roleNote.Id)
                };
                return response;
            }
            Logger.Error($"activity with {localActivity.CommentId} exist but related comment does longer exist");
            return null;
        }
    }
}
