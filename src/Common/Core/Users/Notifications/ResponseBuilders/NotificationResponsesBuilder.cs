/*
 * Turns a user's notification data into response models. Bulk loaders are gathered once for the
 * whole list, and each notification is then passed to an INotificationResponseBuilder resolved by
 * the name of its Type. Null results are dropped. Subclasses supply the logger, which is passed on
 * to each per-type builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Users.Notifications.ResponseModels;
using Unity;
using Common.Containers;
using NLog;
using Unity.Resolution;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
    /// <summary>
    /// Construit des réponses génériques à partir des notifications d'un user.
    /// </summary>
    public abstract class NotificationResponsesBuilder
    {
        #region Fields
        private readonly ILogger _logger;
        /// <summary>
        /// Because the field is static, every construction of any subclass reassigns the same
        /// container, which all instances share.
        /// </summary>
        public static IUnityContainer _container;
        #endregion

        #region Cstor
        private NotificationResponsesBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        protected NotificationResponsesBuilder(ILogger logger)
            : this()
        {
            this._logger = logger;
        }

        #endregion

        /// <summary>
        /// Retourne une liste de model de réponse de notifications
        /// </summary>
        /// <param name="notifications"></param>
        /// <returns></returns>
        protected List<UserNotificationResponse> GetNotifications(List<UserNotificationData> notifications)
        {
            if (notifications == null) throw new ArgumentNullException("notifications");

            List<UserNotificationResponse> notificationResponses = new List<UserNotificationResponse>();

            // The loaders are built once from the full list, and the same collection is handed to
            // every per-type builder in the loop below.
            IList<IEnititiesBulkLoader> loaders = _container.Resolve<IBulkLoadersAggregator>().GetLoaders(notifications).ToList();

            foreach (UserNotificationData notification in notifications)
            {
                // The registration name is the text of the notification's Type, and the
                // ParameterOverride fills the resolved builder's constructor parameter named
                // logger with this builder's logger.
                UserNotificationResponse response = UnityContainerCommon.GetContainer()
                    .Resolve<INotificationResponseBuilder>(notification.Type.ToString(), new ParameterOverride("logger", _logger))
                    .GetNotification(notification, loaders);

                if (response != null)
                    notificationResponses.Add(response);
            }

            return notificationResponses;
        }
    }
}
