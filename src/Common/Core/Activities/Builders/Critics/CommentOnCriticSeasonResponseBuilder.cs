/*
 * Turns a stored activity record of a comment on a season critic into a feed response. It takes
 * the series and the users from the base builder's bulk loaders, then walks by id from the series
 * to the season, its critic and the comment. The response gets the reduced series and users, and
 * the season, critic and comment as found. Its photos are drawn by the random photos provider,
 * with a count of 3, from the season's photos and those of its episodes.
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
    public class CommentOnCriticSeasonResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnCriticSeasonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        /// <summary>
        /// Each missing link (series, commentator, season, critic author or critic) throws. Only a
        /// missing comment is logged, and then the method returns null.
        /// </summary>
        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            if (!(ActivityData is CommentOnCriticSeasonData localActivity))
                throw new InvalidCastException("ActivityData");

            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();

            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.CommentatorId) is SharedObject.Conversations.UserConversations commentator))
                throw new Exception($"user with {localActivity.CommentatorId} does longer exist");
            // A null Seasons list gives null here and so throws, the same as an unknown season id.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
                throw new Exception($"season with {localActivity.SeasonId} id's of series {series.Id} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // The critic is searched only inside this season.
            var critic = season.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
                throw new Exception($"critic with {localActivity.CriticId} doesn't exist in series {series.Id} - season {season.Id}");
            var comment = critic.Comments?.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment == null)
            {
                Logger.Error($"activity with {localActivity.CommentId} exist but related comment does longer exist");
                return null;
            }
            // Collects the season's own photos together with all its episodes' photos, so the
            // random pick below can draw from either.
            var photos = Container.Resolve<ISeasonAllPhotosProvider>().GetPhotos(season);
            var ret = new CommentOnCriticSeasonResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Season = season,
                Critic = critic,
                Comment = comment,
                Commentator = UserDataReducer.GetUser(commentator),
                CriticUser = UserDataReducer.GetUser(user),
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(photos, 3)
            };
            return ret;
        }
    }
}
