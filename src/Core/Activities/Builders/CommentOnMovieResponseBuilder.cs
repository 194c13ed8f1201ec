/*
 * Builds the response for a comment posted directly on a movie. It loads the movie and the
 * commentator through the bulk loaders, then looks the comment up by id in the movie's own
 * Comments. A missing movie or commentator throws, while a missing comment is logged and null is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnMovieResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnMovieResponseBuilder(ILogger logger, ActivityData activity,
            ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnMovieData;
            if (localActivity == null)
                throw new InvalidCastException("ActivityData");
            var movieloader = GetMovieLoader();
            var userLoader = GetUserLoader();
             
            var movie = movieloader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
                throw new Exception(string.Format("movie with {0} does longer exist",  localActivity.MovieId));
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist",
                    localActivity.CommentatorId));
            // Takes the first comment whose Id equals the activity's CommentId; no match falls
            // through to the logging branch below.
            var comment = movie.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            // The movie is shrunk with the Basic movie reducer that the base class resolved by
            // name.
            if(comment !=null)
            return new CommentOnMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                Commentator = UserDataReducer.GetUser(commentator),
                Comment =comment

            };
            // Reached only when the comment was not found; the method returns null here instead of
            // throwing.
            Logger.Error(string.Format("activity with {0} related comment does longer exist", localActivity.CommentId));
            return null;
        }
    }
}
