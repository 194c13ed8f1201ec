/*
 * Declares creating notification data for one user id.
 */
namespace Common.Core.Users.Notifications
{
    public interface IUserNotificationFactory
    {
        UserNotificationData Create(string userid);
    }
}
