/*
 * Builds the response model for a notification reporting an answer to a movie advice request. It
 * casts the generic notification to its specific data type and finds the movie and the responding
 * user in the bulk loaders prepared by the caller. Both are then reduced to response shapes, and
 * the response type is copied over. A missing movie or user raises an exception rather than
 * producing null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Builders;
using Common.Core.Activities.Reducers;
using Common.Core.Users.Notifications.ResponseModels;
using Common.Exceptions;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using Unity;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
    public class ResponseForMovieAdviceAskingNotificationResponseBuilder : NotificationResponseBuilder
    {
        #region Cstor

        public ResponseForMovieAdviceAskingNotificationResponseBuilder(ILogger logger)
            : base(logger)
        {
        }

        #endregion

        /// <summary>
        /// Retourne un model de réponse pour la notification
        /// </summary>
        /// <param name="notification"></param>
        /// <param name="loaders"></param>
        /// <returns></returns>
        public override UserNotificationResponse GetNotification(
            UserNotificationData notification,
            IEnumerable<IEnititiesBulkLoader> loaders)
        {
            if (notification == null) throw new ArgumentNullException("notification");
            ResponseForMovieAdviceAskingNotificationData localNotification = notification as ResponseForMovieAdviceAskingNotificationData;
            // Notification data of any other type is rejected with InvalidCastException, so this
            // builder accepts only its own notification type.
            if (localNotification == null)
                throw new InvalidCastException("notification");

            IEnititiesBulkLoaderProvider provider = _container.Resolve<IEnititiesBulkLoaderProvider>();
            provider.Init(loaders.ToList());

            IEnititiesBulkLoader movieLoader = provider.GetMovieLoader();
            IEnititiesBulkLoader userLoader = provider.GetUserLoader();

            // An id that the movie loader does not return as a Cinema counts as missing and throws
            // MovieNotExistException.
            var movie = movieLoader.GetEntityItem(localNotification.MovieId) as Cinema;
            if (movie == null)
                throw new MovieNotExistException(localNotification.MovieId);

            // The responder is checked the same way. The response then takes its common fields
            // from INotificationResponseFactory and reduces the movie with the reducer registered
            // under Basic.
            var user = userLoader.GetEntityItem(localNotification.UserResponder) as UserConversations;
            if (user == null)
                throw new UserNotExistException(localNotification.UserResponder);

            //On construit le model de réponse
            var response = new ResponseForMovieAdviceAskingNotificationResponse(_container.Resolve<INotificationResponseFactory>().Create(localNotification))
            {
                UserResponder = _container.Resolve<IUserDataReducer>().GetUser(user),
                Movie = _container.Resolve<IMovieDataReducer>(MovieDataReducerType.Basic.ToString())
                    .GetMovie(movie),
                ResponseType = localNotification.ResponseType
            };

            return response;
        }
    }
}
