/*
 * Turns a stored activity record of a critic written on a movie into a feed response. It takes the
 * movie and the critic's author from the base builder's bulk loaders and finds the critic in the
 * movie by id. The response gets the reduced movie and user, the critic as found, and movie photos
 * picked by the random photos provider with a count of 3.
 */
using System;
using System.Collections.Generic;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders.Critics
{
    public class CriticOnMovieResponseBuilder : ActivityResponseBuilder
    {
        public CriticOnMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        /// <summary>
        /// A missing movie or user throws. A missing critic, including the case of a movie with no
        /// Critics list, is logged and returns null.
        /// </summary>
        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            if (!(ActivityData is CriticOnMovieData localActivity))
                throw new InvalidCastException("ActivityData");
            var movieBulkLoader = GetMovieLoader();
            var usersBulkLoader = GetUserLoader();
            if (!(movieBulkLoader.GetEntityItem(localActivity.MovieId) is Cinema movie))
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            var critic = movie.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
            {
                Logger.Error($"activity with {localActivity.CriticId} related critic does longer exist");
                return null;
            }
            var ret = new CriticOnMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                CriticUser = UserDataReducer.GetUser(user),
                Critic = critic,
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(movie.Photos, 3)
            };
            return ret;
        }
    }
}
