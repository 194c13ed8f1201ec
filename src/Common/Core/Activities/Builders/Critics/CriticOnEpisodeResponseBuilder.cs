/*
 * Turns a stored activity record of a critic written on an episode into a feed response. It takes
 * the series and the critic's author from the base builder's bulk loaders, then walks by id from
 * the series to the season, the episode and the critic. The response gets reduced series, season,
 * episode and user data, the critic as found, and episode photos picked by the random photos
 * provider with a count of 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders.Critics
{
    public class CriticOnEpisodeResponseBuilder : ActivityResponseBuilder
    {
        public CriticOnEpisodeResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        /// <summary>
        /// A missing series, user, season or episode throws. A missing critic is only logged and
        /// returns null, which callers must handle.
        /// </summary>
        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            if (!(ActivityData is CriticOnEpisodeData localActivity))
                throw new InvalidCastException("ActivityData");
            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();
            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
                throw new Exception($"season with {localActivity.SeasonId} id's of series {series.Id} does longer exist");
            // A season without an Episodes list is handled like an unknown episode id and throws.
            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);
            if (episode == null)
                throw new Exception($"episode with {localActivity.EpisodeId} id's of season {season.Id} of series {series.Id} does longer exist");
            var critic = episode.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
            {
                Logger.Error($"activity with {localActivity.CriticId} related critic does longer exist");
                return null;
            }
            // Photos come from the episode alone, not from its season or series.
            var ret = new CriticEpisodeResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Season = SeasonDataReducer.GetSeason(season),
                Episode = EpisodeDataReducer.GetEpisode(episode),
                CriticUser = UserDataReducer.GetUser(user),
                Critic = critic,
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(episode.Photos, 3)
            };
            return ret;
        }
    }
}
