/*
 * Turns an activity record into a response with the watched movie, the user and up to four of that
 * user's notes on the movie. The movie and user come from the bulk loaders given to the
 * constructor. The notes come from the user's own entry for that movie, which is matched by link.
 */
using System;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Builders
{
    public class AddAsMovieAreadyWatchedResponseBuilder : ActivityResponseBuilder
    {
        public AddAsMovieAreadyWatchedResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override Models.ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as AddAsMovieAreadyWatchedData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            
            var movieLoader = this.GetMovieLoader();
            var userLoader = this.GetUserLoader();

            Cinema movie;
            // Every lookup goes through the preloaded loaders and not through storage. An id that
            // was not loaded, or that maps to some other type, gives null from the `as` cast, and
            // that ends in an exception, so a partial response is never built.
            if ((movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema) == null)
            {
                throw new Exception(string.Format(@"movie with {0} does longer exist", localActivity.MovieId));
            }

            UserConversations user;
            if ((user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations) == null)
            {
                throw new Exception(string.Format(@"user with {0} does longer exist", localActivity.UserId));
            }

            var items = new List<ElementBaseLiked>();
            // The user's entry is matched to the movie by comparing links, not ids, and Find keeps
            // only the first match. If the user has no entry, Notes is an empty list.
            var movieLiked = user.Movies.Elements.Find(a => a.GetLink() == movie.GetLink());
            if (movieLiked != null)
            {
                if (movieLiked.HasLocalNote())
                {
                    // Local critics are added before roles, so under the cap of four they come
                    // first. For example, three critics and two roles give the three critics plus
                    // the first role.
                    movieLiked.LocalCritics.Elements.ForEach(items.Add);
                }
                if (movieLiked.Roles != null)
                {
                    movieLiked.GetRoles().ForEach(items.Add);
                }
            }

            return new AddAsMovieAreadyWatchedResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                User = user,
                Notes = items.Take(4).ToList()
            };
        }
    }
}
