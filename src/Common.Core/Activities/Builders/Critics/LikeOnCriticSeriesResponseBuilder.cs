/*
 * Builds the response for a like on a series critic. The series, the liker and the critic's author
 * come from the bulk loaders; the critic is found in series.Critics and the like is matched by
 * liker id. A missing series, user or critic throws an exception, and only a missing like is
 * logged and returns null. The response holds reduced series and user data, the critic, the like
 * and 3 photos requested from the random provider out of all series photos.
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
    public class LikeOnCriticSeriesResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnCriticSeriesResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            // Only LikeOnCriticSeriesData is accepted; any other activity type throws
            // InvalidCastException.
            if (!(ActivityData is LikeOnCriticSeriesData localActivity))
                throw new InvalidCastException("ActivityData");

            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();

            // A null result and an item that is not a Series both fail the pattern test and throw.
            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.Liker) is SharedObject.Conversations.UserConversations liker))
                throw new Exception($"user with {localActivity.Liker} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // A null Critics list leaves critic null and leads to the exception below, not to a
            // null return.
            var critic = series.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
                throw new Exception($"critic with {localActivity.CriticId} doesn't exist in series {series.Id}");
            // All series photos are collected before the like check, so this call runs even when
            // null is returned.
            var photos = Container.Resolve<ISeriesAllPhotosProvider>().GetPhotos(series);
            // Takes the first like by the activity's liker on this critic; no match means the
            // activity no longer fits the stored data, so it is logged and null is returned.
            var like = critic.Likes.FirstOrDefault(a => a.Liker == localActivity.Liker);
            if (like == null)
            {
                Logger.Error($"activity with {localActivity.Liker} but related like does longer exist");
                return null;
            }
            var ret = new LikeOnCriticSeriesResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Critic = critic,
                Liker = UserDataReducer.GetUser(liker),
                Like = like,
                CriticUser = UserDataReducer.GetUser(user),
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(photos, 3)
            };
            return ret;
        }
    }
}
