using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// An entity sent to or received from a contact, and in which direction
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserPropagatedItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public UserPropagatedItemState State { get; set; }
    }
}
