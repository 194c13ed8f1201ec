/*
 * Declares turning a list of notification data into a list of responses.
 */
using System.Collections.Generic;
using Common.Core.Users.Notifications.ResponseModels;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
    public interface INotificationResponsesBuilder
    {
        List<UserNotificationResponse> GetNotifications(List<UserNotificationData> notifications);
    }
}
