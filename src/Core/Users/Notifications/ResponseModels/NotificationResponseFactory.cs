/*
 * Creates the untyped base response from a stored notification, copying its id, user id, View and
 * Clicked. Date takes UpdatedDate, or DateTime.MinValue when that is null.
 */
namespace Common.Core.Users.Notifications.ResponseModels
{
	public class NotificationResponseFactory : INotificationResponseFactory
	{
		public UserNotificationResponse Create(UserNotificationData notification)
		{
			return new UserNotificationResponse
			{
				Id = notification.Id,
				UserId =notification.UserId,
				Date = notification.UpdatedDate ?? System.DateTime.MinValue,
				Clicked = notification.Clicked,
				View = notification.View
			};
		}
	}
}
