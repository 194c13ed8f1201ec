/*
 * Data contract pairing an email address with a flag for whether that address is activated.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class EmailEntity
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool EmailIsActivated { get; set; }
    }
}
