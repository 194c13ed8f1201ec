/*
 * Finds an actor of one movie, fixed at construction and required non-null, by link: the first
 * actor whose Link equals the argument, or null when none matches or Actors is null.
 */
using System;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public class MoviePersonFinder : IMoviePersonFinder
    {
        private readonly Cinema _movie;

        public MoviePersonFinder(Cinema movie)
        {
            _movie = movie ?? throw new ArgumentNullException(nameof(movie));
        }

        public Actor FindActor(string link)
        {
            return _movie.Actors?.FirstOrDefault(a => a.Link == link);
        }
    }
}
