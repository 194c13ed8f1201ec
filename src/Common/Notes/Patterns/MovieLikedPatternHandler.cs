/*
 * Applies a new pattern and degree to a user's liked movie and keeps activity records in step. It
 * loads the user, finds or creates the MovieLiked entry, updates it and saves the user with
 * IUserUpdater. It then uses activity updaters registered under pattern names to move the movie
 * from the old pattern to the new one.
 */
using System;
using Common.Containers;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Users;
using Common.Updaters.Activities;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Notes.Patterns
{
    public class MovieLikedPatternHandler : IMovieLikedPatternHandler
    {
        private readonly ILogger _logger;
        private readonly IUnityContainer _container;

        public MovieLikedPatternHandler(ILogger logger)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _container = UnityContainerCommon.GetContainer();
        }

        public void Build(string userid, string movieId, string pattern, int degree)
        {
            // A malformed userid raises NotSupportedException rather than an argument exception.
            if (!Utility.IsObjectId(userid)) throw new NotSupportedException(nameof(userid));

            if (movieId.IsNullOrEmpty()) throw new ArgumentNullException(nameof(movieId));

            if (pattern.IsNullOrEmpty()) throw new ArgumentNullException(nameof(pattern));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null) throw new UserNotExistException(userid);

            var userParameter = new ParameterOverride("user", user);

            // The finder returns null when the entry is absent, so the adder creates it, or throws
            // MovieNotExistException for an unknown movie.
            var movieLiked = _container.Resolve<IMovieLikedByUserFinder>(new ParameterOverride("logger", _logger)).Find(user, movieId)
                             ?? _container.Resolve<IMovieLikedAdderProvider>(userParameter).GetMovie(movieId);

            // This value is read before Update overwrites it, because the activity changes below
            // depend on the old value.
            var previousPattern = movieLiked.Pattern;

            _container.Resolve<IMovieLikedPatternBuilder>().Update(movieLiked, pattern, degree);

            _logger.Info($"movie {movieId} of user {userid} has now pattern {pattern} with degree {degree}");
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            // Example: with old pattern A and new pattern B, both registered, the movie is removed
            // under A and then added under B; calling again with B changes neither.
            if (!previousPattern.IsNullOrEmpty() && previousPattern != pattern
                && _container.IsRegistered<IAddMovieActivityUpdater>(previousPattern))
            {
                _container.Resolve<IAddMovieActivityUpdater>(previousPattern, userParameter).RemoveMovieActivity(movieId);
            }

            // A null or empty previous pattern still counts as different, so a first pattern adds
            // an activity when its updater is registered.
            if (previousPattern != pattern && _container.IsRegistered<IAddMovieActivityUpdater>(pattern))
            {
                _container.Resolve<IAddMovieActivityUpdater>(pattern, userParameter).Add(movieId);
            }
        }
    }
}
