/*
 * Builds the response for a critic written on a series. The series and the critic's author come
 * from the base class's bulk loaders, and the critic is found in the series' own Critics list. The
 * result carries reduced series and user data, the critic and a photo selection. A missing series
 * or user throws; a missing critic is only logged, and null is returned.
 */
using System;
using System.Collections.Generic;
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
    public class CriticOnSeriesResponseBuilder : ActivityResponseBuilder
    {
        public CriticOnSeriesResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            // Only CriticOnSeriesData is accepted; any other activity type throws
            // InvalidCastException.
            if (!(ActivityData is CriticOnSeriesData localActivity))
                throw new InvalidCastException("ActivityData");
            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();
            // A null result and a non-Series item both fail the pattern test and throw.
            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // If series.Critics is null, the null-conditional leaves critic null, and the logged
            // null return below applies.
            var critic = series.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
            {
                Logger.Error($"activity with {localActivity.CriticId} related critic does longer exist");
                return null;
            }
            // All photos of the series are collected, then 3 are requested from the random photo
            // provider.
            var photos = Container.Resolve<ISeriesAllPhotosProvider>().GetPhotos(series);
            var ret = new CriticOnSeriesResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                CriticUser = UserDataReducer.GetUser(user),
                Critic = critic,
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(photos, 3)
            };
            return ret;
        }
    }
}
