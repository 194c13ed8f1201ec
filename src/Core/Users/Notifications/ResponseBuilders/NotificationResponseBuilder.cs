/*
 * Holds the base for per-type notification response builders, a paged list builder for one user's
 * notifications, and the builder for ask-advice notifications. Each concrete builder validates the
 * stored notification's type, loads the movie and the sender through bulk loaders, and wraps the
 * factory-made base response with them. The list builder fetches the user, pages the notifications
 * newest first and passes that page to its base class's GetNotifications overload.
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
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
	public abstract class NotificationResponseBuilder : INotificationResponseBuilder
	{
		protected readonly ILogger Logger;

		/// <summary>
		/// Static, so every instance of every subclass shares one container reference, and it is
		/// reassigned whenever any of them is constructed.
		/// </summary>
		public static IUnityContainer _container;
		
		private NotificationResponseBuilder()
		{
			_container = Containers.UnityContainerCommon.GetContainer();
		}

		/// <summary>
		/// Chains to the private constructor, so the container is set before Logger.
		/// </summary>
		protected NotificationResponseBuilder(ILogger logger) : this()
		{
			Logger = logger;
		}

		public abstract UserNotificationResponse GetNotification(UserNotificationData notification, IEnumerable<IEnititiesBulkLoader> loaders);
	}

	public class UserNotificationResponsesBuilder : NotificationResponsesBuilder, IUserNotificationResponsesBuilder
	{
		public UserNotificationResponsesBuilder(ILogger logger) : base(logger){}

		/// <summary>
		/// start is how many notifications to skip and offset is how many to return. A negative
		/// start skips none, and a negative offset returns none.
		/// </summary>
		public List<UserNotificationResponse> GetNotifications(string userid, int start, int offset)
		{
			if(Utility.IsNullOrEmpty(userid))
				throw new ArgumentNullException(nameof(userid));

			var user = _container.Resolve<Common.Providers.Users.IUserProvider>().GetUserByIdentifier(userid);

			if(user == null)
				throw new UserNotExistException(userid);

			var notifications = user.Notifications ?? new List<UserNotificationData>();

			// Example: with 30 notifications, start 10 and offset 5 give the 11th to 15th newest.
			// Entries without an UpdatedDate sort last.
			return GetNotifications(notifications.OrderByDescending( a => a.UpdatedDate).Skip(start).Take(offset).ToList());
		}
	}

	public class AskAdviceForMovieUserNotificationResponseBuilder : NotificationResponseBuilder
	{
		public AskAdviceForMovieUserNotificationResponseBuilder(ILogger logger) : base(logger)
		{
		}

		/// <summary>
		/// Same steps as the suggested-movie builder, except that the stored notification must be
		/// an AskAdviceForMovieUserNotificationData.
		/// </summary>
		public override UserNotificationResponse GetNotification(UserNotificationData notification, IEnumerable<IEnititiesBulkLoader> loaders)
		{
			if(notification == null)
				throw new ArgumentNullException(nameof(notification));

			var askAdviceForMovieUserNotificationData = notification as AskAdviceForMovieUserNotificationData;

			if(askAdviceForMovieUserNotificationData == null)
				throw new InvalidCastException(nameof(notification));

			var enititiesBulkLoaderProvider = _container.Resolve<IEnititiesBulkLoaderProvider>();

			enititiesBulkLoaderProvider.Init(loaders.ToList());

			var moviesLoader = enititiesBulkLoaderProvider.GetMovieLoader();
			var usersLoader = enititiesBulkLoaderProvider.GetUserLoader();

			var entityMovie = moviesLoader.GetEntityItem(askAdviceForMovieUserNotificationData.MovieId);

			var movie = entityMovie as Cinema;

			if(movie == null)
				throw new MovieNotExistException(askAdviceForMovieUserNotificationData.MovieId);

			var entitySender = usersLoader.GetEntityItem(askAdviceForMovieUserNotificationData.UserSender);

			var userSender = entitySender as UserConversations;

			if(userSender == null)
				throw new UserNotExistException(askAdviceForMovieUserNotificationData.UserSender);

			// Step 1: Create notification adapter
			var adapter = _container.Resolve<INotificationResponseFactory>().Create(askAdviceForMovieUserNotificationData);

			var response = new AskAdviceForMovieUserNotificationResponse(adapter)
             {
				UserSender = _container.Resolve<IUserDataReducer>().GetUser(userSender),
				Movie = _container.Resolve<IMovieDataReducer>(MovieDataReducerType.Basic.ToString()).GetMovie(movie)
			};

			// Step 2: finish
			return response;
		}
	}
}
