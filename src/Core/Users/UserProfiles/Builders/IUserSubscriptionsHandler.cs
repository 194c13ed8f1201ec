/*
 * Declares two relation checks between users and two paged profile lists, each of which takes the
 * authenticated and visited user ids.
 */
using System.Collections.Generic;
using Common.Core.Users.UserProfiles.Models;

namespace Common.Core.Users.UserProfiles.Builders
{
    public interface IUserSubscriptionsHandler
    {
        bool IsSubscription(string userId, string subscriptionId);
        bool IsSubscribers(string userId, string subscriberId);
        /// <summary>
        /// Start and offset select the page.
        /// </summary>
        List<UserProfile> GetSubscriptions(string authUserId, string visitedUserId, int start, int offset);
        List<UserProfile> GetSubscribers(string authUserId, string visitedUserId, int start, int offset);
    }
}
