/*
 * Adds and removes the notification telling a receiver that a user asks their advice on a movie.
 * Build gets a fresh base notification, with a new id and timestamp, from
 * IUserNotificationFactory, copies it into the typed subclass with the sender and movie ids, and
 * appends it through AddNotification. ResponseForMovieAdviceAskingBuilder calls Remove once the
 * receiver answers.
 */
using System;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Users.Notifications
{
	public class AskAdviceForMovieUserNotificationBuilder : UserNotificationBuilder, IAskAdviceForMovieUserNotificationBuilder
	{
		public void Build(UserConversations userReceiver,string userSender, string  movieId)
		{
			if (userReceiver == null) throw new ArgumentNullException(nameof(userReceiver));
			if (userSender == null) throw new ArgumentNullException(nameof(userSender));
			if (movieId == null) throw new ArgumentNullException(nameof(movieId));

			var notification = new AskAdviceForMovieUserNotificationData(
				Container.Resolve<IUserNotificationFactory>().Create(userReceiver.Id))
			{
				MovieId = movieId ,
				UserSender = userSender
			};

			AddNotification(userReceiver, notification);
		}

		public void Remove(UserConversations userReceiver, string userSender, string movieId)
		{
			if (userReceiver == null) throw new ArgumentNullException(nameof(userReceiver));
			if (userSender == null) throw new ArgumentNullException(nameof(userSender));
			if (movieId == null) throw new ArgumentNullException(nameof(movieId));

			if (userReceiver.Notifications == null || userReceiver.Notifications.Count == 0)
				return;

			// Removes every entry of this type that has both the same movie id and the same
			// sender, so duplicates go too.
			userReceiver.Notifications.RemoveAll(a => (a is AskAdviceForMovieUserNotificationData) && ((AskAdviceForMovieUserNotificationData)a).MovieId == movieId &&
				((AskAdviceForMovieUserNotificationData)a).UserSender == userSender);
		}
	}
}
