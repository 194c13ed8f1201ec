/*
 * Base for notification builders. It takes the shared Unity container at construction, and
 * AddNotification creates the user's list on first use, then appends without checking for
 * duplicates or saving the user.
 */
using System.Collections.Generic;
using Common.Containers;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Users.Notifications
{
	public abstract class UserNotificationBuilder 
	{
		protected readonly IUnityContainer Container;

		protected UserNotificationBuilder()
		{
			Container = UnityContainerCommon.GetContainer();
		}

		protected void AddNotification(UserConversations user, UserNotificationData notification)
		{
			if (user.Notifications == null)
				user.Notifications = new List<UserNotificationData>();

			user.Notifications.Add(notification);
		}
	}
}
