/*
 * Single method that takes only a user id string.
 */
namespace Common.Updaters.Users
{
    public interface IUserNotificationsUpdater
    {
        void SetAsViewNotifications(string userid);
    }
}
