/*
 * Create returns a UserTracking for a given user id.
 */
using Common.Datas.CollectionFactories.Users;

namespace Common.Updaters.Users
{
    public interface IUserTrackingFactory
    {
        UserTracking Create(string userid);
    }
}
