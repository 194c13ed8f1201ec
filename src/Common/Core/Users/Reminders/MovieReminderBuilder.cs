/*
 * Sets a reminder for one movie on a user. Both ids must resolve to stored records, and any
 * earlier reminder for the same movie is dropped. A new ready-to-remind entry, holding a film
 * summary made by the factory and the given date, is then added and the user is saved. Calling it
 * again for the same movie therefore replaces the date rather than adding a second reminder.
 */
using System;
using System.Collections.Generic;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Reminders
{
    public class MovieReminderBuilder : IMovieReminderBuilder
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public MovieReminderBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region IMovieReminderBuilder

        public void Build(string userid, string movieid, DateTime date)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException(nameof(userid));
            if (movieid.IsNullOrEmpty()) throw new ArgumentNullException(nameof(movieid));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);

            var movie = _container.Resolve<IMoviesProvider>().GetMovieById(movieid);
            if (movie == null)
                throw new MovieNotExistException(movieid);

            if (user.MoviesToRemind == null)
            {
                user.MoviesToRemind = new List<UserMovieToRemind>();
            }
            user.MoviesToRemind.RemoveAll(a => a.Movie?.Id == movie.Id);
            // The cast expects the factory to return a FilmBase; any other result type throws
            // InvalidCastException here.
            user.MoviesToRemind.Add(new UserMovieToRemind
            {
                Movie = (FilmBase)_container.Resolve<IFilmBaseFactory>().Create(movie),
                Date = date,
                Status = UserMovieToRemindStatus.ReadyToRemind
            });

            _container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        #endregion
    }
}
