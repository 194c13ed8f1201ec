/*
 * Fetches movies released from two months ago up to now, most seances first, capped at the first
 * 200, through a filter provider that the constructor creates.
 */
using Common.SharedObject.Cinemas;
using System;
using System.Collections.Generic;

namespace Common.Providers.Movies
{
    public class MoviesAlwaysProjectedProvider : IMoviesScheduledProvider
    {
        private readonly IMoviesByFilterProvider _moviesByFilterProvider;

        public MoviesAlwaysProjectedProvider()
        {
            _moviesByFilterProvider = new MoviesByFilterProvider();
        }

        public List<Cinema> GetMovies()
        {
            return _moviesByFilterProvider.GetList(null, null, DateTime.Now.AddMonths(-2), DateTime.Now, null, null,
                    MoviesSorterType.OrderByDescendingSeanceNumber, 0, 200);
        }
    }
}
