/*
 * Declares creating one response from a notification's data.
 */
namespace Common.Core.Users.Notifications.ResponseModels
{
    public interface INotificationResponseFactory
    {
        UserNotificationResponse Create(UserNotificationData notification);
    }
}
