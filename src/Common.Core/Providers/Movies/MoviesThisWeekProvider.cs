/*
 * Returns this week's projected movies by fetching their links from the projected-movies store,
 * then loading the matching movies through the cinema factory's cache lookup by link.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using System.Collections.Generic;

namespace Common.Providers.Movies
{
    public class MoviesThisWeekProvider : IMoviesScheduledProvider
    {
        public List<Cinema> GetMovies()
        {
            IEnumerable<string> urls = MongoContext.Instance.ProjectedMovies.GetLinkMovies(MovieProjectedType.ThisWeek);
            return MongoContext.Instance.CinemaFactory.GetMovieFromCacheByUrls(urls);
        }
    }
}
