/*
 * Marks every unseen notification of a user as viewed and saves the user.
 */
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Users;
using Evrifen.Service.Utilities;
using MoreLinq;
using System;
using System.Linq;
using Unity;

namespace Common.Updaters.Users
{
    public class UserNotificationsUpdater : IUserNotificationsUpdater
    {
        private readonly IUnityContainer _container;

        public UserNotificationsUpdater()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Rejects a null or empty id, then throws UserNotExistException when the provider finds no
        /// user.
        /// </summary>
        public void SetAsViewNotifications(string userid)
        {
            if (Utility.IsNullOrEmpty(userid)) 
                throw new ArgumentNullException("userid");


            var userConversations = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);


            if (userConversations == null)
                throw new UserNotExistException(userid);

            // Only items with View false are touched, so afterwards every notification reads as
            // viewed. The user is saved even when nothing changed.
            userConversations.Notifications.Where(a => !a.View).ForEach(item => item.View = true);


            _container.Resolve<IUserUpdater>().UpdateUser(userConversations);



        }
    }
}
