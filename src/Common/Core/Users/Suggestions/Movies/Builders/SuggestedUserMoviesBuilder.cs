/*
 * Builds one page of suggested movies for a user. The user is loaded by identifier, and the
 * suggestion provider returns the page selected by start and offset. Each movie is then expanded
 * into a full model by the single-movie builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Users.Suggestions.Movies.Models;
using Common.Exceptions;
using Common.Providers.Users;
using Common.Suggestions.Movies;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public class SuggestedUserMoviesBuilder : ISuggestedUserMoviesBuilder
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public SuggestedUserMoviesBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region ISuggestedUserMoviesBuilder

        public List<SuggestedUserMovieModel> GetMovies(string userid, int start, int offset)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException(nameof(userid));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);

            // The movie builder is resolved once and reused for every movie on the page, and
            // ToList makes all the builds run inside this call.
            var movieBuilder = _container.Resolve<ISuggestedUserMovieBuilder>();
            return _container.Resolve<IMoviesSuggestionProvider>()
                .GetMovies(user, DateTime.MinValue, DateTime.MinValue, null, null, start, offset)
                .Select(movie => movieBuilder.Build(user, movie))
                .ToList();
        }

        #endregion
    }
}
