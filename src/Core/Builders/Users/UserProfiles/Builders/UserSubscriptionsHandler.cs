using AutoMapper;
using Common.Bootstraps;
using Common.Containers;
using Common.Core.Users.UserProfiles.Models;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Core.Users.UserProfiles.Builders
{
    /// <inheritdoc />
    public class UserSubscriptionsHandler : IUserSubscriptionsHandler
    {
        /// <summary>
        /// <see cref="IUnityContainer"/> for get dependecies.
        /// </summary>
        private readonly IUnityContainer _container;
        #region Constructors

        /// <inheritdoc />
        public UserSubscriptionsHandler()
        {
            // The container is fetched once here; each method resolves IUserProvider from it again
            // on every call instead of keeping a provider instance.
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region Methods

        /// <summary>
        /// It is method return Boolean true, if one user has in Subscriptions to another user.
        /// </summary>
        /// <param name="userId">One user id.</param>
        /// <param name="subscriptionId">Another user id.</param>
        /// <exception cref="ArgumentNullException">userId isnull, or subscription id is null</exception>
        public bool IsSubscription(string userId, string subscriptionId)
        {
            // Both ids are checked before any lookup, so a null argument never reaches the
            // provider.
            if (userId == null)
            {
                throw new ArgumentNullException(nameof(userId));
            }
            if (subscriptionId == null)
            {
                throw new ArgumentNullException(nameof(subscriptionId));
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            // Any level of Subscribtions may be null. Comparing with true turns a null result into
            // false, so a user with no subscription data counts as not subscribed.
            return user.Subscribtions?.Users?.Subscriptions?.Any(a => a == subscriptionId) == true;
        }

        /// <summary>
        /// It is method return Boolean true, if one user has in Subscribers to another user.
        /// </summary>
        /// <param name="userId">One user id.</param>
        /// <param name="subscriberId">Another user id.</param>
        /// <exception cref="ArgumentNullException">userId isnull, or subscriber id is null</exception>
        public bool IsSubscribers(string userId, string subscriberId)
        {
            if (userId == null)
            {
                throw new ArgumentNullException(nameof(userId));
            }
            if (subscriberId == null)
            {
                throw new ArgumentNullException(nameof(subscriberId));
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            // As in IsSubscription, a missing Subscribtions, Users or Subscribers list gives false
            // rather than an exception.
            return user.Subscribtions?.Users?.Subscribers?.Any(a => a == subscriberId) == true;
        }

        /// <summary>
        /// It is method returns date about user subscriptions Users between start and limdefined diapason and marks is it subscription for authorizedUser or not.
        /// </summary>
        /// <param name="authUserId">user id accessed to profile.</param>
        /// <param name="visitedUserId">requested user profile id.</param>
        /// <param name="start">Left diapason id, shows activities for absorbed users starting from this position.</param>
        /// <param name="offset">Range of diapason, shows how many users will be absorbed from database.</param>
        /// <exception cref="ArgumentNullException">visitedUserProfile is null</exception>
        /// <returns>A list of <see cref="UserProfile" />.</returns>        
        public List<UserProfile> GetSubscriptions(string authUserId, string visitedUserId, int start, int offset)
        {
            if (visitedUserId == null)
            {
                throw new ArgumentNullException(nameof(visitedUserId));
            }

            var visitedUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(visitedUserId);
            if(visitedUser == null)
            {
                // An unknown visited user is an error here, not an empty page.
                throw new UserNotExistException(visitedUserId);
            }

            // start is how many stored ids to skip and offset is the page size. For example, start
            // 20 and offset 10 yield the ids at positions 20 to 29. If any level of Subscribtions
            // is null, this list is null.
            var subscriptionUserIds = visitedUser.Subscribtions?.Users?.Subscriptions?.Skip(start).Take(offset).ToList();

            // Each stored user is mapped to UserProfile with the shared AutoMapper mapper.
            // IsSubscriber and IsSubscription are set afterwards by CompleteSubscription.
            var subscriptionUsers = _container.Resolve<IUserProvider>().GetUsers(subscriptionUserIds).ToList()
                    .Select(a=>Common.Bootstraps.AutomapBootstrap.GetMapper().Map<UserProfile>(a)).ToList();

            // Flags are set relative to the viewing user, not the visited one. With no authUserId
            // they stay false.
            CompleteSubscription(subscriptionUsers, authUserId);

            return subscriptionUsers;
        }

        /// <summary>
        /// It is method returns date about user subscribtions Subscribers between start and limdefined diapason and marks is it subscripers for authorizedUser or not.
        /// </summary>
        /// <param name="authUserId">user id accessed to profile.</param>
        /// <param name="visitedUserId">requested user profile id.</param>
        /// <param name="start">Left diapason id, shows activities for absorbed users starting from this position.</param>
        /// <param name="offset">Range of diapason, shows how many users will be absorbed from database.</param>
        /// <exception cref="ArgumentNullException">visitedUserProfile is null</exception>
        /// <returns>A list of <see cref="UserProfile" />.</returns>    
        public List<UserProfile> GetSubscribers(string authUserId, string visitedUserId, int start, int offset)
        {
            if (visitedUserId == null)
            {
                throw new ArgumentNullException(nameof(visitedUserId));
            }

            var visitedUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(visitedUserId);
            if(visitedUser == null)
            {
                throw new UserNotExistException(visitedUserId);
            }
            // Same paging as GetSubscriptions, applied to the Subscribers list in stored order.
            var subscriberUserIds = visitedUser.Subscribtions?.Users?.Subscribers?.Skip(start).Take(offset).ToList();

            var subscriberUsers = _container.Resolve<IUserProvider>().GetUsers(subscriberUserIds).ToList()
                    .Select(a=>Common.Bootstraps.AutomapBootstrap.GetMapper().Map<UserProfile>(a)).ToList();

            // Marks each subscriber against the viewing user's own lists.
            CompleteSubscription(subscriberUsers, authUserId);

            return subscriberUsers;
        }

        /// <summary>
        /// It is method marks for each profile whether it is a subscriber and a subscription of the authorized user.
        /// </summary>
        /// <param name="profiles">users profiles that will be completed</param>
        /// <param name="authUserId">user id accessed to profile.</param>
        private void CompleteSubscription (IEnumerable<UserProfile> profiles, string authUserId)
        {
            // With an anonymous viewer, or one who is not found below, every profile keeps
            // IsSubscriber and IsSubscription at false.
            if (Utility.IsNullOrEmpty (authUserId))
            {
                return;
            }
            var user = _container.Resolve<IUserProvider> ().GetUserByIdentifier (authUserId);

            if (user != null)
            {
                foreach (var profile in profiles)
                {
                    // IsSubscriber is true when the profile's Id is in the viewer's Subscribers
                    // list. IsSubscription is true when it is in the viewer's Subscriptions list.
                    profile.IsSubscriber = user.Subscribtions?.Users?.Subscribers?.Any (a => a == profile.Id) ?? false;
                    profile.IsSubscription = user.Subscribtions?.Users?.Subscriptions?.Any (a => a == profile.Id) ?? false;
                }
            }
        }

        #endregion
    }
}
