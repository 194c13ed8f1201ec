using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The conversations of the user with the bot on one provider (Facebook, Skype...)
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProviderConversations
    {
        public ProviderConversations()
        {
            Items = new List<ConversationItem>();
        }

        [DataMember]
        public string SenderId { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public bool ToSynchronize { get; set; }

        [DataMember]
        public List<ConversationItem> Items { get; set; }
    }
}
