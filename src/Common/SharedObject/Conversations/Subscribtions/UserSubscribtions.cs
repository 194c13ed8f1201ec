using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Subscribtions
{
    /// <summary>
    /// The subscriptions of the user: to other users and to movies
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserSubscribtions
    {
        [DataMember]
        public SubscribtionItems Users { get; set; }

        [DataMember]
        public SubscribtionItems Movies { get; set; }
    }
}
