/*
 * GetUser returns a UserTracking for a user id string.
 */
using Common.Datas.CollectionFactories.Users;

namespace Common.Providers.Users
{
    public interface IUserTrackingProvider
    {
        UserTracking GetUser(string userid);
    }
}
