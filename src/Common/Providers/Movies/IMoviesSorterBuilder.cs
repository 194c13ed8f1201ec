/*
 * Applies a MoviesSorterType either to an in-memory Cinema sequence or to a MongoDB IFindFluent
 * query that can still be chained.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Providers.Movies
{
    public interface IMoviesSorterBuilder
    {
        IEnumerable<Cinema> GetList(IEnumerable<Cinema> input, MoviesSorterType type);

        IFindFluent<Cinema, Cinema> GetList(IFindFluent<Cinema, Cinema> input, MoviesSorterType type);
    }
}
