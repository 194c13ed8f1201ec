/*
 * Builds a MovieWithUserGlobalNote from a movie and a user. It first validates the user with the
 * checker registered under the movie checker type, then copies the movie's id, link, name, photo
 * and release date. It then finds the user's liked entry for that movie and sets the model's
 * GlobalNote from IGlobalNoteProvider. Both services are resolved from the common Unity container
 * on every call.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Note.Builders;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.SharedObject.Cinemas
{
    public class MovieWithUserGlobalNoteBuilder : IMovieWithUserGlobalNoteBuilder
    {
        private readonly IUnityContainer _container;

        public MovieWithUserGlobalNoteBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public MovieWithUserGlobalNote Create(ICinemaBase movie, UserConversations user)
        {
            if (movie == null)
            {
                throw new ArgumentNullException(nameof(movie));
            }

            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var itemLikedEntitiesChecker = _container.Resolve<IItemLikedEntitiesChecker>(
                ItemLikedEntitiesCheckerType.Movie.ToString());
            // A user the checker rejects stops the build with a plain Exception carrying the
            // checker's message.
            if (!itemLikedEntitiesChecker.IsValid(user))
            {
                throw new Exception(itemLikedEntitiesChecker.GetMessage());
            }

            var model = new MovieWithUserGlobalNote
            {
                Id = movie.Id,
                Link = movie.Link,
                Name = movie.Name,
                Photo = movie.Photo,
                ReleaseDate = movie.ReleaseDate
            };

            // Liked entries are matched on their Movie's id, and entries with no Movie are passed
            // over.
            var movieLiked = user.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == movie.Id);
            if (movieLiked == null)
            {
                throw new MovieLikedNotExistException(user.Id, movie.Id);
            }

            // The note comes from the user's liked entry, not from the movie itself, so two users
            // get different notes for the same movie.
            model.GlobalNote = _container.Resolve<IGlobalNoteProvider>().GetGlobalNote(movieLiked);
            return model;
        }
    }
}
