/*
 * Serializable holder of one web site link, as listed in UserConversations.WebSites.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class WebSite
    {
        [DataMember]
        public string Link { get; set; }
    }
}
