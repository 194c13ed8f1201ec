/*
 * Maintains the subscriber and subscription id lists of one SubscribtionItems object, creating
 * each list on its first add and keeping every id at most once.
 */
using Common.SharedObject.Conversations.Subscribtions;
using System.Collections.Generic;
using System.Linq;

namespace Common.Updaters.Users
{
    public class SubscriptionHandler : ISubscriptionHandler
    {
        protected readonly SubscribtionItems Items;

        public SubscriptionHandler(SubscribtionItems items)
        {
            Items = items;
        }

        /// <summary>
        /// Adds only when no equal string is present, so adding "a" twice leaves Subscribers as
        /// ["a"].
        /// </summary>
        public void AddSubscriber(string contact)
        {
            if (Items.Subscribers == null)
                Items.Subscribers= new List<string>();
            
            if (Items.Subscribers.All(a => a != contact))
                Items.Subscribers.Add(contact);
            
        }

        /// <summary>
        /// A null list stays null and nothing happens; otherwise the single matching entry, if
        /// there is one, is removed.
        /// </summary>
        public void RemoveSubscriber(string contact)
        {
            Items.Subscribers?.Remove(contact);
        }

        public void AddSubscriptions(string contact)
        {
            if(Items.Subscriptions == null)
                Items.Subscriptions = new List<string>();


            if (Items.Subscriptions.All(a => a != contact))
                Items.Subscriptions.Add(contact);
            
        }


        public void RemoveSubscriptions(string contact)
        {
            Items.Subscriptions?.Remove(contact);
        }
    }
}
