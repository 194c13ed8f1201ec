/*
 * A serializable data contract that pairs a phone number with a flag telling whether it is
 * activated.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class PhoneNumberEntity
    {
        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public bool IsActivated { get; set; }
    }
}
