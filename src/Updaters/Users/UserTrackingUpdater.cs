/*
 * Persists a tracking record by passing it whole to the UserTracking collection's UpdateTracking
 * call.
 */
using Common.Datas.CollectionFactories.Users;
using Common.Datas;

namespace Common.Updaters.Users
{
    public class UserTrackingUpdater : IUserTrackingUpdater
    {
        public void Update(UserTracking user)
        {
            MongoContext.Instance.UserTracking.UpdateTracking(user);
        }
    }
}
