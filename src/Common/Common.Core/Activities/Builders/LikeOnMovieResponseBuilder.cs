/*
 * Turns a stored like-on-movie activity into a response carrying the movie, the liking user and
 * the like itself. CreateActivityResponse checks the base state and narrows the activity to its
 * movie form. It then fetches the movie and the liker through the bulk loaders passed to the base
 * class, and looks up the liker's entry in the movie's likes. A missing movie or user throws, but
 * a missing like is only logged and gives null, so callers must handle a null response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnMovieResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnMovieData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var movieLoader = GetMovieLoader();
            var userLoader = GetUserLoader();
            // The "as" cast makes a loaded item of another type null, so it fails below the same
            // way as an unknown MovieId.
            var movie = movieLoader.GetEntityItem(localActivity.MovieId) as SharedObject.Cinemas.Cinema;

            if (movie == null)
            {
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));
            }

            var user = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (user == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.LikerId));
            }

            // Only the first like whose Liker equals the activity's LikerId is used; further likes
            // by the same user are ignored.
            var like = movie.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                return new LikeOnMovieResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Movie = movie.GetMovie(),
                    Liker = user.GetUser(),
                    Like = like
                };
            }

            // Returning null instead of throwing lets the caller skip an activity whose like is no
            // longer on the movie.
            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
