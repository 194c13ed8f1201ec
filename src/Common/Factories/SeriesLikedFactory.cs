/*
 * Builds a SeriesLiked from a series, with a fresh Guid id plus a FilmBase from FilmBaseFactory.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public class SeriesLikedFactory : ISeriesLikedFactory
    {
        private readonly IFilmBaseFactory _filmBaseFactory;

        public SeriesLikedFactory()
        {
            _filmBaseFactory = new FilmBaseFactory();
        }

        public SeriesLiked Create(Series series)
        {
            if (series == null) throw new ArgumentNullException(nameof(series));

            // Each call gets a new Guid, and the cast throws InvalidCastException if the factory
            // returns something other than a FilmBase.
            return new SeriesLiked
            {
                Id = Guid.NewGuid(),
                Series = (FilmBase)_filmBaseFactory.Create(series)
            };
        }
    }
}
