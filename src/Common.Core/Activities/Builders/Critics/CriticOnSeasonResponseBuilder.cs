/*
 * Turns a stored critic-on-season activity into its response. It resolves the series and the
 * critic's author through the base class's bulk loaders, then finds the season and the critic
 * inside that loaded series. The result carries reduced series and user data, the season, the
 * critic and a photo selection. A missing series, user or season throws, while a missing critic is
 * only logged and yields null, so callers must handle a null response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders.Critics
{
    public class CriticOnSeasonResponseBuilder : ActivityResponseBuilder
    {
        public CriticOnSeasonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            // The builder accepts only CriticOnSeasonData; any other activity type is rejected
            // with InvalidCastException instead of producing a partial response.
            if (!(ActivityData is CriticOnSeasonData localActivity))
                throw new InvalidCastException("ActivityData");
            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();
            // The pattern test fails both when the loader yields null and when the item is not a
            // Series, so either case throws.
            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // The season is not loaded separately: it must be present in series.Seasons, and a
            // null Seasons list counts as missing.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
                throw new Exception($"season with {localActivity.SeasonId} id's of series {series.Id} does longer exist");
            var critic = season.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
            {
                Logger.Error($"activity with {localActivity.CriticId} related critic does longer exist");
                return null;
            }
            // Photos are gathered from the whole season, then the random provider is asked for 3
            // of them.
            var photos = Container.Resolve<ISeasonAllPhotosProvider>().GetPhotos(season);
            var ret = new CriticOnSeasonResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                CriticUser = UserDataReducer.GetUser(user),
                Season = season,
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(photos, 3),
                Critic = critic
            };
            return ret;
        }
    }
}
