/*
 * Adds, without saving, the notification telling the asker that a responder answered about a
 * movie. Build gets a base notification for the receiver from IUserNotificationFactory, copies it
 * into the typed subclass with the movie id, responder id and response type, and appends it to the
 * receiver's list. Calling it twice adds two entries.
 */
using System;
using Common.Core.Users.ResponseAskAdvices;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Users.Notifications
{
	public class ResponseForMovieAdviceAskingNotificationBuilder : UserNotificationBuilder, IResponseForMovieAdviceAskingNotificationBuilder
	{
		public void Build(UserConversations userRecever, string userSender, string movieId, ResponseForMovieAdviceAskingType type)
		{
			if (userRecever == null) throw new ArgumentNullException(nameof(userRecever));
			if (userSender == null) throw new ArgumentNullException(nameof(userSender));
			if (movieId == null) throw new ArgumentNullException(nameof(movieId));

			var notification = new ResponseForMovieAdviceAskingNotificationData(
				Container.Resolve<IUserNotificationFactory>().Create(userRecever.Id))
			{
				MovieId = movieId ,
				UserResponder = userSender,
				ResponseType = type
			};

			AddNotification(userRecever, notification);
		}
	}
}
