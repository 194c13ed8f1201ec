/*
 * Builds one page of feed responses for a user's community, made up of their contacts, the users
 * they subscribe to and the user themself. The activities of all these users are merged, sorted
 * newest first and cut to the requested window. Only that window is then turned into responses
 * through the inherited GetLocalActivityDatas.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Subscribtions;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Core.Activities.Builders
{
    public class UserCommunityActivitiesBuilder : ActivitiesBuilder, IUserActivitiesBuilder
    {
        #region Methods

        public UserCommunityActivitiesBuilder(NLog.ILogger logger): base(logger)
        { }

        public List<ActivityResponse> GetActivityDatas(string userid, int start, int offset)
        {
            if (Utility.IsNullOrEmpty(userid))
            {
                throw new ArgumentNullException(nameof(userid));
            }

            var user = this.UserProvider.GetUserByIdentifier(userid);
            if (user == null)
            {
                throw new ArgumentNullException($"user with id {userid} does londer exist");
            }
            // A null contact list is only logged here. Processing goes on, and the
            // null-conditionals below handle it.
            if (user.Contacts == null)
            {
                this.Logger.Error($"{nameof(user.Contacts)} cannot be null");
            }

            // The method returns an empty list early when contacts are null or empty, the
            // subscription list exists but is empty, and the user has no activities of their own.
            if ((user.Contacts?.Users == null || !user.Contacts.Users.Any()) &&
                !user.Subscribtions?.Users?.Subscriptions?.Any() == true && (user.Activities == null || !user.Activities.Any()))
            {
                return new List<ActivityResponse>();
            }

            var users = this.UserProvider.GetUserContacts(user);
            // A null subscription list gives an empty set of subscribed users, and that case is
            // logged as an error just after.
            var subscribedUsers = user.Subscribtions?.Users?.Subscriptions != null
                ? this.UserProvider.GetUsers(user.Subscribtions?.Users?.Subscriptions)
                : new List<UserConversations>();
            if (user.Subscribtions?.Users?.Subscriptions == null)
            {
                this.Logger.Error($"user {user.Id} : user.Subscription or user.Subscription.Subscriptions cannot be null");
            }

            // Union keeps each user once by the user type's equality, so a contact who is also
            // subscribed to adds their activities once. The user is appended so that their own
            // activities appear as well.
            var union = users.Union(subscribedUsers).Union(new List<UserConversations>() { user });
            // start is the number of newest activities skipped and offset is the page size. For
            // example, start 20 with offset 10 returns the 21st to 30th newest activities.
            var activities = union.SelectMany(a => a.Activities).OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
            var activityResponses = GetLocalActivityDatas(activities);
            return activityResponses;
        }
        #endregion
    }
}
