/*
 * Handles one user following or unfollowing another. Each call rejects an empty identifier, loads
 * both users and throws NotFoundException when either is missing. It then hands their Ids and each
 * side's Users subscription list to the base class overload. Subscribe first creates any missing
 * subscription containers on both users. After the lists are edited, it sends a followed
 * notification email and then saves both users. Unsubscribe edits and saves without sending any
 * email.
 */
using System;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;

namespace Common.Updaters.Users
{
    public class UsersSubscribtionsManager : SubscribtionsManager
    {
        public override void Subscribe(string subscriber, string subscription)
        {
            if (subscriber.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscriber");
            }

            if (subscription.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscription");
            }

            UserConversations subscriberUser = UserProvider.GetUserByIdentifier(subscriber);
            if (subscriberUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            // The followed user is loaded too, because the base overload receives that user's list
            // alongside the subscriber's.
            UserConversations subscriptionUser = UserProvider.GetUserByIdentifier(subscription);
            if (subscriptionUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            // Containers are created on both users, since both Users lists are handed to the base
            // overload.
            if (subscriberUser.Subscribtions == null)
            {
                subscriberUser.Subscribtions = SubscribtionsFactory.Create();
            }

            if (subscriberUser.Subscribtions.Users == null)
            {
                subscriberUser.Subscribtions.Users = new Common.SharedObject.Conversations.Subscribtions.SubscribtionItems();
            }

            if (subscriptionUser.Subscribtions == null)
            {
                subscriptionUser.Subscribtions = SubscribtionsFactory.Create();
            }

            if (subscriptionUser.Subscribtions.Users == null)
            {
                subscriptionUser.Subscribtions.Users = new Common.SharedObject.Conversations.Subscribtions.SubscribtionItems();
            }

            this.Subscribe(subscriberUser.Id, subscriberUser.Subscribtions.Users, subscriptionUser.Id, subscriptionUser.Subscribtions.Users);
            // The email is sent after the lists are edited but before either user is saved.
            Email.Service.EmailManager.Instance.SendClientSiteFollowedEmailMessage(subscriberUser, subscriptionUser);

            // Each save goes through UpdateUser, which rebuilds the searched entity of a user with
            // an Id, so both users' search entries are refreshed.
            this.UserUpdater.UpdateUser(subscriberUser);
            this.UserUpdater.UpdateUser(subscriptionUser);
        }

        public override void Unsubscribe(string subscriber, string subscription)
        {
            if (subscriber.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscriber");
            }

            if (subscription.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscription");
            }

            UserConversations subscriberUser = UserProvider.GetUserByIdentifier(subscriber);
            if (subscriberUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            UserConversations subscriptionUser = UserProvider.GetUserByIdentifier(subscription);
            if (subscriptionUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            // Unsubscribe uses the same order as Subscribe, minus the email: edit both lists, then
            // save the subscriber, then save the followed user.
            this.Unsubscribe(subscriberUser.Id, subscriberUser.Subscribtions.Users, subscriptionUser.Id, subscriptionUser.Subscribtions.Users);
            this.UserUpdater.UpdateUser(subscriberUser);
            this.UserUpdater.UpdateUser(subscriptionUser);
        }
    }
}
