/*
 * Builds a new tracking record for a user id. It stamps the record with the current local time and
 * attaches a new invite-contacts dialog tracker.
 */
using System;
using Common.Datas.CollectionFactories.Users;
using Common.Providers.Users;

namespace Common.Updaters.Users
{
    public class UserTrackingFactory : IUserTrackingFactory
    {
        public UserTracking Create(string userid)
        {
            return new UserTracking
                   {
                       Id = userid,
                       LastActivity = DateTime.Now,
                       InviteContactsDialog = new AskingInviteContactsTracking()
                   };
        }
    }
}
