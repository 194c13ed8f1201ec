/*
 * Counts a user's notifications whose View flag is false, after resolving the user through the
 * shared container.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Users;
using Unity;
using Evrifen.Service.Utilities;

namespace Common.Core.Users.Notifications.Providers
{
    public class UserNotificationProvider : IUserNotificationProvider
    {
        #region Fields

        private readonly IUnityContainer _container ;

        #endregion

        #region Cstor
        public UserNotificationProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region IUserNotificationProvider

        public int GetNoViewNotificationsCount(string userid)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException("userid");

			// An identifier with no matching user throws UserNotExistException rather than
			// returning 0.
			var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
			if (user == null)
				throw new UserNotExistException(userid);

            // Every notification not marked as viewed is counted; a user whose notifications are
            // all viewed gets 0.
            return user.Notifications.Count(a => !a.View);
        }

        #endregion
    }
}
