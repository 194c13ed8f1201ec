/*
 * Recompiles a user's stored list of movies to suggest when it is due. The record is created on
 * demand with the user's id, and ToCompute decides whether any work is needed. LockCompile is
 * called before the suggestion provider is queried, and the movie ids and links it returns replace
 * the previous items before the user is saved.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject;
using Common.Suggestions.Movies;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    /// <summary>
    /// Compiles the movies to suggest to the user when they are to be computed again
    /// </summary>
    public class MoviesToSuggestCompileSetupper : IMoviesToSuggestCompileSetupper
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public MoviesToSuggestCompileSetupper()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region IMoviesToSuggestCompileSetupper

        public void Setup(string userid)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException(nameof(userid));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);

            var moviesToSuggest = user.MoviesToSuggest ?? new MoviesToSuggest { Id = user.Id };
            // When nothing is due the method returns without saving, so a record created just
            // above is not stored.
            if (!moviesToSuggest.ToCompute())
                return;

            moviesToSuggest.LockCompile();
            moviesToSuggest.Items = _container.Resolve<IMoviesSuggestionProvider>()
                .GetMovies(user, DateTime.MinValue, DateTime.MinValue, null, null)
                .Select(a => new MoviesToSuggestItem { MovieId = a.Id, Link = a.Link })
                .ToList();
            // Assigning back is what attaches a newly created record to the user before the
            // update.
            user.MoviesToSuggest = moviesToSuggest;

            _container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        #endregion
    }
}
