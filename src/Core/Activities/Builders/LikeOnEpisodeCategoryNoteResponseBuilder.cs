/*
 * Builds the response for a like placed on another user's category note about a series episode.
 * The series and both users are read from the bulk loaders. The season and episode are found
 * inside the series, the category note among the episode's local critics, and the like among that
 * note's likes. Every missing entity up to and including the note throws, while a missing like is
 * logged and yields null. The response gets reduced series and season data, the episode with the
 * noter's global note, the note in image-bearing form, its photos and the episode's other notes of
 * the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Factories;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class LikeOnEpisodeCategoryNoteResponseBuilder: ActivityResponseBuilder
    {
        public LikeOnEpisodeCategoryNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            // The "as" cast returns null for any other activity type, which the check turns into
            // an InvalidCastException.
            var localActivity = ActivityData as LikeOnEpisodeCategoryNoteData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            // A null or non-Series loader result means the series is gone and throws.
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Series;
            if (series == null)
            {
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            }
            var categoryNoter = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;
            if (categoryNoter == null)
            {
                throw new Exception($"user with {localActivity.CategoryNoterId} does longer exist");
            }
            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;
            if (liker == null)
            {
                throw new Exception($"user with {localActivity.LikerId} does longer exist");
            }
            // Season and episode are found by id inside the loaded series; a null Seasons or
            // Episodes list is treated as no match.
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
            // The note is searched only within this episode's LocalCritics, not across the series.
            var categoryNote = Container
                .Resolve<IEvaluatedItemFinder>()
                .GetResponse(episode.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
            {
                throw new Exception($"activity with {localActivity.CategoryNoteId} exist but related categoryNote does longer exist");
            }

            // The like is matched by the liker's id; the first like on the note from this liker is
            // used.
            var like = categoryNote.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);
            if (like == null)
            {
                Logger.Error($"activity with {localActivity.LikeId} exist but related like does longer exist");
                return null;
            }
            // The response is created first, then filled property by property in the block below.
            var response = new LikeOnEpisodeCategoryNoteResponse(ActivityResponseFactory.Create(localActivity));
            {
                response.Liker = UserDataReducer.GetUser(liker);
                response.Series = SeriesDataReducer.GetSeries(series);
                response.Season = SeasonDataReducer.GetSeason(season);
                // The episode is built with the category noter, so its global note relates to the
                // note author, not the liker.
                response.Episode = EpisodeWithGlobalNoteBuilder.Build(localActivity.SeriesId, localActivity.SeasonId, episode, categoryNoter);
                response.CategoryNoter = UserDataReducer.GetUser(categoryNoter);
                // Photos come from the category note, passed through ToRandom.
                response.Photos = categoryNote.Photos.ToRandom();
                response.Like = like;
                response.CategoryNote = Container
                    .Resolve<IEvaluatedFilmWithImageFactory>()
                    .Create(categoryNote);
                // Notes holds the episode's local critics that share this note's Type.
                response.Notes = Container
                    .Resolve<IBasicEvaluatedItemsProvider>()
                    .GetEvaluatedItems(episode.LocalCritics, categoryNote.Type);
                
            };
            return response;
        }
    }
}
