/*
 * Carries the input movie repository and the user to the suggestion handler; both are set once in
 * the constructor and are read-only afterwards.
 */
using Common.Providers.Movies;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    public class MoviesToSuggestRequest
    {
        public MoviesToSuggestRequest(IMoviesRepository movies, IUserSuggestable user)
        {
            InputMovies = movies;
            User = user;
        }

        public IMoviesRepository InputMovies { get; }
        public IUserSuggestable User { get; }
    }
}
