/*
 * Exposes a MovieLiked property plus Update and Remove, each taking a pattern string and a Cinema;
 * only Update returns a MovieLiked.
 */
using System;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Movies
{
    public interface IMovieLikedUpdater
    {
        MovieLiked MovieLiked { get; }

        MovieLiked Update(string pattern, Cinema movie);

        void Remove(String pattern, Cinema movie);
    }
}
