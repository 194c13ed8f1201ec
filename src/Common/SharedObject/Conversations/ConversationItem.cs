/*
 * Gives each conversation item a creation date, set to the local time when the object is
 * constructed.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ConversationItem
    {
        public ConversationItem()
        {
            CreatedDate = DateTime.Now;
        }

        [DataMember]
        public DateTime CreatedDate { get; set; }
    }
}
