/*
 * Declares one page of a user's notification responses, selected by start and offset.
 */
using System.Collections.Generic;
using Common.Core.Users.Notifications.ResponseModels;

namespace Common.Core.Users.Notifications.ResponseBuilders
{
    public interface IUserNotificationResponsesBuilder
    {
        List<UserNotificationResponse> GetNotifications(string userid, int start, int offset);
    }
}
