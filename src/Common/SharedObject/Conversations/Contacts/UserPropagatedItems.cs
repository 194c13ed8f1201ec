using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// The movies exchanged with one contact, known by his user id or by his email
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserPropagatedItems
    {
        public UserPropagatedItems()
        {
            MoviesShared = new List<UserPropagatedItem>();
        }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public List<UserPropagatedItem> MoviesShared { get; set; }
    }
}
