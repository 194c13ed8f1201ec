/*
 * Single Update method taking a UserTracking, the type IUserTrackingFactory returns.
 */
using Common.Datas.CollectionFactories.Users;

namespace Common.Updaters.Users
{
    public interface IUserTrackingUpdater
    {
        void Update(UserTracking user);
    }
}
