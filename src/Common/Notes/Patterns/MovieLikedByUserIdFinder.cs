/*
 * Resolves a user by identifier through IUserProvider, then delegates to IMovieLikedByUserFinder,
 * passing its own logger into that finder's constructor. An unknown user throws
 * UserNotExistException, while a missing movie entry returns null.
 */
using System;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Notes.Patterns
{
    public class MovieLikedByUserIdFinder : IMovieLikedByUserIdFinder
    {
        private readonly ILogger _logger;
        private readonly IUnityContainer _container;

        public MovieLikedByUserIdFinder(ILogger logger)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _container = UnityContainerCommon.GetContainer();
        }

        public MovieLiked Find(string userid, string id)
        {
            if (userid == null) throw new ArgumentNullException(nameof(userid));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null) throw new UserNotExistException(userid);

            // The override targets a constructor parameter named logger, so both finders log
            // through the same logger.
            return _container.Resolve<IMovieLikedByUserFinder>(new ParameterOverride("logger", _logger)).Find(user, id);
        }
    }
}
