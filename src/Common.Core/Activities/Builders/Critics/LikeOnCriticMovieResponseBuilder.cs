/*
 * Builds the response for a like on a movie critic. The movie and both users (the liker and the
 * critic's author) come from the bulk loaders; the critic is found in the movie's Critics list,
 * and the like is matched by liker id. A missing movie, user or critic throws, while a missing
 * like is logged and yields null. The response holds reduced movie and user data, the raw critic
 * and like, and photos drawn from the movie's own photo list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using NLog;
using Unity;


namespace Common.Core.Activities.Builders.Critics
{
    public class LikeOnCriticMovieResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnCriticMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            // Only LikeOnCriticMovieData is accepted; any other activity type throws
            // InvalidCastException.
            if (!(ActivityData is LikeOnCriticMovieData localActivity))
                throw new InvalidCastException("ActivityData");

            var movieBulkLoader = GetMovieLoader();
            var usersBulkLoader = GetUserLoader();

            // A null result and an item that is not a Cinema both fail the pattern test and throw.
            if (!(movieBulkLoader.GetEntityItem(localActivity.MovieId) is Cinema movie))
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.Liker) is SharedObject.Conversations.UserConversations liker))
                throw new Exception($"user with {localActivity.Liker} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // A null Critics list leaves critic null and throws, just as an unknown critic id
            // does.
            var critic = movie.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
                throw new Exception($"critic with {localActivity.CriticId} doesn't exist");
            // Takes the first like whose Liker equals the activity's liker; if none matches, the
            // activity no longer fits the stored data, so null is returned after logging.
            var like = critic.Likes.FirstOrDefault(a => a.Liker == localActivity.Liker);
            if (like == null)
            {
                Logger.Error($"activity with {localActivity.Liker} but related like does longer exist");
                return null;
            }
            // The photo sample asks the random provider for 3 photos out of movie.Photos.
            var ret = new LikeOnCriticMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                Critic = critic,
                Liker = UserDataReducer.GetUser(liker),
                Like = like,
                CriticUser = UserDataReducer.GetUser(user),
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(movie.Photos, 3)
            };
            return ret;
        }
    }
}
