/*
 * Fetches a user's tracking record by id, throwing ArgumentNullException for a null or empty id
 * before any database query is made.
 */
using System;
using Common.Datas;
using Common.Datas.CollectionFactories.Users;
using Evrifen.Service.Utilities;

namespace Common.Providers.Users
{
    public class UserTrackingProvider : IUserTrackingProvider
    {

        public UserTracking GetUser(string userid)
        {
            if (Utility.IsNullOrEmpty(userid))
            {
                throw new ArgumentNullException();
            }
            return MongoContext.Instance.UserTracking.GetUserById(userid);
        }
    }
}
