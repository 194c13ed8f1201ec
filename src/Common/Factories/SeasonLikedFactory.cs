/*
 * Builds a SeasonLiked from a season, with a fresh Guid id plus a FilmBase from FilmBaseFactory.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public class SeasonLikedFactory : ISeasonLikedFactory
    {
        private readonly IFilmBaseFactory _filmBaseFactory;

        public SeasonLikedFactory()
        {
            _filmBaseFactory = new FilmBaseFactory();
        }

        public SeasonLiked Create(Season season)
        {
            if (season == null) throw new ArgumentNullException(nameof(season));

            // Each call gets a new Guid, and the cast throws InvalidCastException if the factory
            // returns something other than a FilmBase.
            return new SeasonLiked
            {
                Id = Guid.NewGuid(),
                Season = (FilmBase)_filmBaseFactory.Create(season)
            };
        }
    }
}
