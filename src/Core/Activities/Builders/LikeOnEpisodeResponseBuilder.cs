/*
 * Builds the response for a like placed directly on a series episode. The series and the liker
 * come from the bulk loaders, and the season and episode are found inside the series. The like is
 * then matched among the episode's likes by liker id. A missing series, liker, season or episode
 * throws, while a missing like is logged and yields null. Unlike the note builders, the episode is
 * only reduced, and no noter, photos or notes are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnEpisodeResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnEpisodeResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            // The "as" cast returns null for another activity type, and the check turns that into
            // an InvalidCastException.
            var localActivity = ActivityData as LikeOnEpisodeData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as Series;
            if (series == null)
            {
                throw new Exception($"series {localActivity.SeriesId} does longer exist");
            }
            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;
            if (liker == null)
            {
                throw new Exception($"user with {localActivity.LikerId} does longer exist");
            }
            // A null Seasons list, or no season with this id, both throw below; the same holds one
            // level down for the episode.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
            {
                throw new Exception($"season {localActivity.SeasonId} for series {localActivity.SeriesId} does longer exist");
            }
            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);
            if (episode == null)
            {
                throw new Exception($"episode {localActivity.EpisodeId} for season {localActivity.SeasonId} for series {localActivity.SeriesId} does longer exist");
            }
            // The like is found by comparing each like's Liker with the activity's LikerId, taking
            // the first match.
            var like = episode.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);
            if (like != null)
            {
                var response = new LikeOnEpisodeResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Series = SeriesDataReducer.GetSeries(series),
                    Season = SeasonDataReducer.GetSeason(season),
                    Episode = EpisodeDataReducer.GetEpisode(episode),
                    Liker = UserDataReducer.GetUser(liker), Like = like
                };
                return response;
            }
            // A missing like is logged with the liker id, and null is returned for the caller to
            // handle.
            Logger.Error($"activity with {localActivity.LikerId} but related like does longer exist");
            return null;
        }
    }
}
