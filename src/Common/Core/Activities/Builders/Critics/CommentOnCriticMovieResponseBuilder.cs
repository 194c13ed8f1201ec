/*
 * Turns a stored activity record of a comment on a movie critic into a feed response. It takes the
 * movie and both users from the bulk loaders of the base builder. It then finds the critic inside
 * the movie and the comment inside that critic. The response gets the reduced movie and users, the
 * critic and comment as found, and photos from the random photos provider with a count of 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders.Critics
{
    public class CommentOnCriticMovieResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnCriticMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        /// <summary>
        /// A missing movie, commentator, critic author or critic throws. A missing comment is only
        /// logged and yields null, so callers must accept a null response.
        /// </summary>
        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            if (!(ActivityData is CommentOnCriticMovieData localActivity))
                throw new InvalidCastException("ActivityData");

            var movieBulkLoader = GetMovieLoader();
            var usersBulkLoader = GetUserLoader();

            if (!(movieBulkLoader.GetEntityItem(localActivity.MovieId) is Cinema movie))
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.CommentatorId) is SharedObject.Conversations.UserConversations commentator))
                throw new Exception($"user with {localActivity.CommentatorId} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            // If the movie has no Critics list, the null-conditional gives null, which leads to
            // the throw below.
            var critic = movie.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
                throw new Exception($"critic with {localActivity.CriticId} doesn't exist");
            var comment = critic.Comments?.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment == null)
            {
                Logger.Error($"activity with {localActivity.CommentId} exist but related comment does longer exist");
                return null;
            }
            // The base response is made from the activity record. The critic and the comment go in
            // as found, not reduced.
            var ret = new CommentOnCriticMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                Critic = critic,
                Comment = comment,
                Commentator = UserDataReducer.GetUser(commentator),
                CriticUser = UserDataReducer.GetUser(user),
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(movie.Photos, 3)
            };
            return ret;
        }
    }
}
