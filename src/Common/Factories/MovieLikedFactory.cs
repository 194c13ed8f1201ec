/*
 * Builds a MovieLiked from a movie, with a fresh Guid id plus a FilmBase from FilmBaseFactory.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public class MovieLikedFactory : IMovieLikedFactory
    {
        private readonly IFilmBaseFactory _filmBaseFactory;

        public MovieLikedFactory()
        {
            _filmBaseFactory = new FilmBaseFactory();
        }

        public MovieLiked Create(Cinema movie)
        {
            if (movie == null) throw new ArgumentNullException(nameof(movie));

            // Each call gets a new Guid, and the cast throws InvalidCastException if the factory
            // returns something other than a FilmBase.
            return new MovieLiked
            {
                Id = Guid.NewGuid(),
                Movie = (FilmBase)_filmBaseFactory.Create(movie)
            };
        }
    }
}
