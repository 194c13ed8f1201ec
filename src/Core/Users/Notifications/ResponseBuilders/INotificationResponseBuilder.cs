/*
 * Declares turning one notification's data into a response, given a set of entity bulk loaders to
 * draw on.
 */
using System.Collections.Generic;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Users.Notifications.ResponseModels;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
    public interface INotificationResponseBuilder
    {
        UserNotificationResponse GetNotification(UserNotificationData notification, IEnumerable<IEnititiesBulkLoader> loaders);
    }
}
