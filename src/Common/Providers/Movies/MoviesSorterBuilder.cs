/*
 * Applies one of the MoviesSorterType orderings either to an in-memory sequence or to a MongoDB
 * find query. Both overloads use the same keys and directions, so either source yields the same
 * order. None returns the input unchanged, and any value not listed throws
 * NotImplementedException.
 */
using Common.SharedObject.Cinemas;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Providers.Movies
{
    public class MoviesSorterBuilder : IMoviesSorterBuilder
    {
        /// <summary>
        /// Returns a lazily sorted sequence, so no ordering happens until the caller enumerates it.
        /// LINQ's stable sort keeps the input order among equal keys.
        /// </summary>
        public IEnumerable<Cinema> GetList(IEnumerable<Cinema> input, MoviesSorterType type)
        {
            switch (type)
            {
                case MoviesSorterType.None:
                    return input;

                case MoviesSorterType.OrderByRelease:
                    return input.OrderBy(a => a.ReleaseDate);

                case MoviesSorterType.OrderBySeanceNumber:
                    return input.OrderBy(a => a.SeanceNumber);

                case MoviesSorterType.OrderByReleaseAndSeanceNumber:
                    // SeanceNumber is the primary key here, and ReleaseDate only breaks ties
                    // between equal seance numbers.
                    return input.OrderBy(a => a.SeanceNumber).ThenBy(a => a.ReleaseDate);

                case MoviesSorterType.OrderByDescendingSeanceNumber:
                    return input.OrderByDescending(a => a.SeanceNumber);

                case MoviesSorterType.OrderByDescendingReleaseAndSeance:
                    return input.OrderByDescending(a => a.ReleaseDate).ThenByDescending(a => a.SeanceNumber);

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Adds the sort to the query definition, so MongoDB does the ordering when the query runs
        /// instead of the ordering happening in memory.
        /// </summary>
        public IFindFluent<Cinema, Cinema> GetList(IFindFluent<Cinema, Cinema> input, MoviesSorterType type)
        {
            switch (type)
            {
                case MoviesSorterType.None:
                    return input;

                case MoviesSorterType.OrderByRelease:
                    return input.SortBy(a => a.ReleaseDate);

                case MoviesSorterType.OrderBySeanceNumber:
                    return input.SortBy(a => a.SeanceNumber);

                case MoviesSorterType.OrderByReleaseAndSeanceNumber:
                    return input.SortBy(a => a.SeanceNumber).ThenBy(a => a.ReleaseDate);

                case MoviesSorterType.OrderByDescendingSeanceNumber:
                    return input.SortByDescending(a => a.SeanceNumber);

                case MoviesSorterType.OrderByDescendingReleaseAndSeance:
                    return input.SortByDescending(a => a.ReleaseDate).ThenByDescending(a => a.SeanceNumber);

                default:
                    throw new NotImplementedException();
            }
        }
    }
}
