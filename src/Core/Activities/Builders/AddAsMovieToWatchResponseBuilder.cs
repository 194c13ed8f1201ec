/*
 * Builds the response for a to-watch activity. It casts the activity data, finds the movie and the
 * user by their ids in the preloaded bulk loaders, and returns the reduced movie with the full
 * user. Unlike the other movie builders here, it attaches no notes or extra movies.
 */
using System;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public class AddAsMovieToWatchResponseBuilder : ActivityResponseBuilder
    {
        public AddAsMovieToWatchResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override Models.ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as AddAsMovieToWatchData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            
            var movieLoader = GetMovieLoader();
            var userLoader = GetUserLoader();

            Cinema movie;
            // Because of the `as` cast, an id absent from the loader and an item of the wrong type
            // both end in the same exception.
            if ((movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema) == null)
            {
                throw new Exception(string.Format(@"movie with {0} does longer exist", localActivity.MovieId));
            }

            UserConversations user;
            if ((user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations) == null)
            {
                throw new Exception(string.Format(@"user with {0} does longer exist", localActivity.UserId));
            }

            // ActivityResponseFactory.Create builds the common fields from the activity data, and
            // the typed response wraps them.
            return new AddAsMovieToWatchResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                User = user
            };
        }
    }
}
