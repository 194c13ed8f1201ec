/*
 * Paged lists of a user's movies in five groupings: favorites, to watch, noted, liked and
 * commented. Each takes the user identifier with start and offset, and yields tuples of an unnamed
 * string, a MovieLiked and a Cinema.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Providers.Movies
{
    public interface IUserMoviesProvider
    {
        IEnumerable<Tuple<string,MovieLiked, Cinema>> GetFavoritesMovies(string identifier, int start, int offset);

        IEnumerable<Tuple<string, MovieLiked,Cinema>> GetMoviesToWatch(string identifier, int start, int offset);

        IEnumerable<Tuple<string,MovieLiked,Cinema>> GetNotedMovies(string identifier, int start, int offset);

        IEnumerable<Tuple<string, MovieLiked, Cinema>> GetLikedMovies(string identifier, int start, int offset);

        IEnumerable<Tuple<string, MovieLiked, Cinema>> GetCommentedMovies(string identifier, int start, int offset);
    }
}
