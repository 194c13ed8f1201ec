/*
 * Turns a stored suggested-movie notification into its response model. GetNotification checks the
 * notification's runtime type, initialises a bulk loader provider with the given loaders and looks
 * up the movie and the sender by their stored ids. It throws when either is missing or of another
 * type. It then takes the base fields from INotificationResponseFactory and adds the sender and
 * movie returned by the resolved reducers.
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
	public class AdviseMovieToUserNotificationResponseBuilder : NotificationResponseBuilder
	{
		public AdviseMovieToUserNotificationResponseBuilder(ILogger logger) : base(logger)
		{
		}

		public override UserNotificationResponse GetNotification(UserNotificationData notification, IEnumerable<IEnititiesBulkLoader> loaders)
		{
			if(notification == null)
				throw new ArgumentNullException(nameof(notification));

			var adviseMovieToUserNotificationData = notification as AdviseMovieToUserNotificationData;

			if(adviseMovieToUserNotificationData == null)
				throw new InvalidCastException(nameof(notification));

			var enititiesBulkLoaderProvider = _container.Resolve<IEnititiesBulkLoaderProvider>();

			// ToList enumerates loaders here, and a null sequence throws.
			enititiesBulkLoaderProvider.Init(loaders.ToList());

			var moviesLoader = enititiesBulkLoaderProvider.GetMovieLoader();
			var usersLoader = enititiesBulkLoaderProvider.GetUserLoader();

			var entityMovie = moviesLoader.GetEntityItem(adviseMovieToUserNotificationData.MovieId);

			var movie = entityMovie as Cinema;

			if(movie == null)
				throw new MovieNotExistException(adviseMovieToUserNotificationData.MovieId);

			var entitySender = usersLoader.GetEntityItem(adviseMovieToUserNotificationData.UserSender);

			var userSender = entitySender as UserConversations;

			if(userSender == null)
				throw new UserNotExistException(adviseMovieToUserNotificationData.UserSender);

			// Step 1: Create notification adapter
			var adapter = _container.Resolve<INotificationResponseFactory>().Create(adviseMovieToUserNotificationData);

			// The movie reducer is the one registered under the name "Basic".
			var response = new AdviseMovieToUserNotificationResponse(adapter)
            {
				UserSender = _container.Resolve<IUserDataReducer>().GetUser(userSender),
				Movie = _container.Resolve<IMovieDataReducer>(MovieDataReducerType.Basic.ToString()).GetMovie(movie)
			};

			// Step 2: finish
			return response;
		}
	}
}
