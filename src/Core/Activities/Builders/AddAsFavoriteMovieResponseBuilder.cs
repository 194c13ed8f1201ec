/*
 * Builds the response for a favorite-movie activity. The main movie and the user are looked up in
 * the preloaded bulk loaders, and a missing item throws. It then picks up to two of the user's
 * movie entries whose status history contains the AlreadySeenAndMyFavorite pattern and fetches
 * those movies by link through a movies provider, outside the loaders. The time that fetch takes
 * is written to the console. Both the main movie and the favorites pass through MovieDataReducer
 * before they go into the response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Providers.Movies;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class AddAsFavoriteMovieResponseBuilder : ActivityResponseBuilder
    {
        /// <summary>
        /// Resolved from the shared container in the constructor rather than passed in with the
        /// loaders.
        /// </summary>
        private readonly IMoviesProvider _moviesProvider;

        public AddAsFavoriteMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
            _moviesProvider = UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
        }

        public override Models.ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as AddAsFavoriteMovieData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            
            var movieLoader = this.GetMovieLoader();
            var userLoader = this.GetUserLoader();

            var movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
            {
                throw new Exception(string.Format(@"movie with {0} does longer exist", localActivity.MovieId));
            }

            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;
            if (user == null)
            {
                throw new Exception(string.Format(@"user with {0} does longer exist", localActivity.UserId));
            }

            var filmsList = new List<Cinema>();
            // With no movie list on the user, FavoritesMovies stays an empty list rather than
            // null.
            if (user.Movies?.Elements != null)
            {
                // The pattern is compared as the enum's name string. Take(2) runs before Select,
                // so only the first two matching entries in list order are sent to the provider.
                var urls = user.Movies.Elements
                    .Where(e => e.StatusHistoricalItems.Any(c => c.Pattern == ElementFilmType.AlreadySeenAndMyFavorite.ToString()))
                    .Take(2)
                    .Select(a => a.GetLink())
                    .ToList();

                // Only the provider call is timed, and the result goes to the console, not to the
                // logger.
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();

                // The empty list is replaced by whatever the provider returns, so the count and
                // order of favorites come from the provider.
                filmsList = _moviesProvider.GetMoviesByUrls(urls);

                stopWatch.Stop();
                Console.WriteLine("Elapsed={0}", stopWatch.Elapsed);
            }

            return new AddAsFavoriteMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieDataReducer.GetMovie(movie),
                User = user,
                FavoritesMovies = filmsList.Select(a => MovieDataReducer.GetMovie(a)).ToList()
            };
        }
    }
}
