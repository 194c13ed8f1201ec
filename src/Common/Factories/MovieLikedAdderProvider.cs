/*
 * Finds or creates the user's MovieLiked entry for a movie, so repeated calls with one movie id
 * return the same entry. The string overload checks the user's list first, and only then loads the
 * movie via IMoviesProvider; it throws MovieNotExistException when the movie is missing.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Factories
{
    public class MovieLikedAdderProvider : IMovieLikedAdderProvider
    {
        private readonly UserConversations _user;
        private readonly IUnityContainer _container;

        public MovieLikedAdderProvider(UserConversations user)
        {
            _user = user ?? throw new ArgumentNullException(nameof(user));
            _container = UnityContainerCommon.GetContainer();
        }

        public MovieLiked GetMovie(Cinema movie)
        {
            if (movie == null) throw new ArgumentNullException(nameof(movie));

            // The collection is created lazily so that the lookup and Add below never touch null.
            if (_user.Movies == null)
                _user.Movies = new MovieLikedEntities(_user);

            var movieLiked = _user.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == movie.Id);
            if (movieLiked == null)
            {
                // New entries are only added to the in-memory user; nothing here saves them.
                movieLiked = _container.Resolve<IMovieLikedFactory>().Create(movie);
                _user.Movies.Elements.Add(movieLiked);
            }
            return movieLiked;
        }

        public MovieLiked GetMovie(string id)
        {
            if (id == null) throw new ArgumentNullException(nameof(id));

            // A null Movies list falls through to the provider, and GetMovie(Cinema) then creates
            // the list.
            var movieLiked = _user.Movies?.Elements.FirstOrDefault(a => a.Movie?.Id == id);
            if (movieLiked != null)
                return movieLiked;

            var movie = _container.Resolve<IMoviesProvider>().GetMovieById(id);
            if (movie == null)
                throw new MovieNotExistException(id);

            return GetMovie(movie);
        }
    }
}
