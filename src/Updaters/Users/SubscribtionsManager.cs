/*
 * Base class for subscription managers that link two parties in both directions. Derived classes
 * implement the public Subscribe and Unsubscribe and call the protected helpers. Those helpers
 * resolve one ISubscriptionHandler per side from the Unity container, each bound to that side's
 * SubscribtionItems. The helpers only change those items in memory; saving them is left to the
 * caller, which has UserProvider and UserUpdater for loading and storing users.
 */
using Common.Containers;
using Common.Providers.Users;
using Common.SharedObject.Conversations.Subscribtions;
using Evrifen.Service.Utilities;
using Unity;
using Unity.Resolution;

namespace Common.Updaters.Users
{
    public abstract class SubscribtionsManager : ISubscribtionsManager
    {
        protected readonly IUserProvider UserProvider;
        protected readonly IUserUpdater UserUpdater;
        protected readonly IUserSubscribtionsFactory SubscribtionsFactory;

        protected SubscribtionsManager()
        {
            var container = UnityContainerCommon.GetContainer();
            this.UserProvider = container.Resolve<IUserProvider>();
            this.UserUpdater = container.Resolve<IUserUpdater>();
            this.SubscribtionsFactory = container.Resolve<IUserSubscribtionsFactory>();
        }


        public abstract void Subscribe(string subscriber, string subscription);
        public abstract void Unsubscribe(string subscriber, string subscription);

        /// <summary>
        /// Writes both directions: first the subscriber's items gain subscriptionId in
        /// Subscriptions, then the subscription's items gain subscriberId in Subscribers. If the
        /// second resolve or call throws, the first change has already been made.
        /// </summary>
        protected void Subscribe(string subscriberId, SubscribtionItems subscriberItems,
            string subscriptionId, SubscribtionItems subscriptionItems)
        {
            UnityContainerCommon.GetContainer()
                .Resolve<ISubscriptionHandler>(GetRequest(subscriberItems))
                .AddSubscriptions(subscriptionId);

            UnityContainerCommon.GetContainer()
                .Resolve<ISubscriptionHandler>(GetRequest(subscriptionItems))
                .AddSubscriber(subscriberId);
        }

        /// <summary>
        /// Mirror of Subscribe: removes each id from the matching list on both sides, in the same
        /// order.
        /// </summary>
        protected void Unsubscribe(string subscriberId, SubscribtionItems subscriberItems,
            string subscriptionId, SubscribtionItems subscriptionItems)
        {
            UnityContainerCommon.GetContainer()
                .Resolve<ISubscriptionHandler>(GetRequest(subscriberItems))
                .RemoveSubscriptions(subscriptionId);

            UnityContainerCommon.GetContainer()
                .Resolve<ISubscriptionHandler>(GetRequest(subscriptionItems))
                .RemoveSubscriber(subscriberId);
        }

        /// <summary>
        /// Unity matches this override by parameter name, so it only reaches constructors whose
        /// parameter is named items, as SubscriptionHandler's is.
        /// </summary>
        protected ResolverOverride[] GetRequest(SubscribtionItems items)
        {
            return new ResolverOverride[] {new ParameterOverride("items", items)};
        }
    }
}
