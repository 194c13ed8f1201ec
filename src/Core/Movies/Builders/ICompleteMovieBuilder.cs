/*
 * Declares building a Cinema object for one movie id.
 */
using Common.SharedObject.Cinemas;

namespace Common.Core.Movies.Builders
{
    public interface ICompleteMovieBuilder
    {
        Cinema GetMovie(string movieid);
    }
}
