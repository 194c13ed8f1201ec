/*
 * Declares counting a user's notifications that have not yet been viewed.
 */
namespace Common.Core.Users.Notifications.Providers
{
    public interface IUserNotificationProvider
    {
        int GetNoViewNotificationsCount(string userid);
    }
}
