/*
 * Builds per-user movie lists: favorites, to-watch, noted, liked and commented. Each public method
 * loads the user by identifier and keeps the entries of user.Movies.Elements that meet its
 * criterion. It then hands them to GetList, which fetches the matching Cinema records by link,
 * with start and offset passed through for paging. GetList pairs each record with its user entry
 * as a tuple of link, entry and movie.
 */
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Providers.Movies
{
    public class UserMoviesProvider : IUserMoviesProvider
    {
        private readonly IUserProvider _userProvider;
        private readonly IMoviesProvider _moviesProvider;

        public UserMoviesProvider(IUserProvider userProvider, IMoviesProvider moviesProvider)
        {
            _userProvider = userProvider;
            _moviesProvider = moviesProvider;
        }

        public IEnumerable<Tuple<string, MovieLiked, Cinema>> GetFavoritesMovies(string identifier, int start, int offset)
        {
            var user = _userProvider.GetUserByIdentifier(identifier);
            // An entry qualifies if any item in its status history carries the favorite pattern,
            // not only the latest item. Patterns are stored as enum member names, hence ToString.
            var userMovies = user.Movies.Elements.Where(
                a => a.StatusHistoricalItems.Any(b => b.Pattern == ElementFilmType.AlreadySeenAndMyFavorite.ToString())).ToList();

            return GetList(userMovies, identifier, start, offset);
        }

        public IEnumerable<Tuple<string, MovieLiked, Cinema>> GetMoviesToWatch(string identifier, int start, int offset)
        {
            var user = _userProvider.GetUserByIdentifier(identifier);
            // Either of the two to-see patterns qualifies, at any point in the status history.
            var userMovies = user.Movies.Elements.Where(a => a.StatusHistoricalItems.Any(
                b => b.Pattern == ElementFilmType.MustToSee.ToString() || b.Pattern == ElementFilmType.MustToSeeInTheater.ToString()
                    )).ToList();

            return GetList(userMovies, identifier, start, offset);
        }

        public IEnumerable<Tuple<string, MovieLiked, Cinema>> GetNotedMovies(string identifier, int start, int offset)
        {
            var user = _userProvider.GetUserByIdentifier(identifier);
            var userMovies = user.Movies.Elements.Where(a => a.HasLocalNote()).ToList();
            return GetList(userMovies, identifier, start, offset);
        }

        public IEnumerable<Tuple<string, MovieLiked, Cinema>> GetLikedMovies(string identifier, int start, int offset)
        {
            var user = _userProvider.GetUserByIdentifier(identifier);
            // Likes can be null, so it is checked before Any; the same holds for Comments below.
            var userMovies = user.Movies.Elements.Where(a => a.Likes != null && a.Likes.Any()).ToList();

            return GetList(userMovies, identifier, start, offset);
        }

        public IEnumerable<Tuple<string, MovieLiked, Cinema>> GetCommentedMovies(string identifier, int start, int offset)
        {
            var user = _userProvider.GetUserByIdentifier(identifier);
            var userMovies = user.Movies.Elements.Where(a => a.Comments != null && a.Comments.Any()).ToList();

            return GetList(userMovies, identifier, start, offset);
        }

        private IEnumerable<Tuple<string, MovieLiked, Cinema>> GetList(List<MovieLiked> userMovies, string identifier, int start,
            int offset)
        {
            // Paging is done by GetMoviesByUrls, over the links built from the filtered user
            // entries.
            var movies = _moviesProvider.GetMoviesByUrls(userMovies.Select(a => a.GetLink()).ToList(), start, offset);

            var favoritesMovies = new List<Tuple<string, MovieLiked, Cinema>>();

            foreach (var movie in movies)
            {
                // Each returned movie is matched to its user entry by link, and Find takes the
                // first entry with that link. A movie with no matching entry is dropped, so the
                // result can be shorter than the page returned.
                var movieLiked = userMovies.Find(a => a.GetLink() == movie.GetLink());
                if (movieLiked != null)
                {
                    favoritesMovies.Add(new Tuple<string, MovieLiked, Cinema>(movie.GetLink(), movieLiked, movie));
                }
            }

            return favoritesMovies;
        }
    }
}
