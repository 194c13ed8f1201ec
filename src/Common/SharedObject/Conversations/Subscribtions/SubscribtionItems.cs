using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Subscribtions
{
    /// <summary>
    /// Who subscribed to an element (subscribers) and what it subscribed to (subscriptions), by ids
    /// </summary>
    [Serializable]
    [DataContract]
    public class SubscribtionItems
    {
        /// <summary>
        /// Both lists start empty. Ids are plain strings, and nothing here prevents duplicates.
        /// </summary>
        public SubscribtionItems()
        {
            Subscribers = new List<string>();
            Subscriptions = new List<string>();
        }

        [DataMember]
        public List<string> Subscribers { get; set; }

        [DataMember]
        public List<string> Subscriptions { get; set; }
    }
}
