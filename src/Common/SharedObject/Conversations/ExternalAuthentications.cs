/*
 * Data contract holding a user's links to external authentication providers, with one property for
 * each provider it supports.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ExternalAuthentications
    {
        /// <summary>
        /// Each provider has a single property, so at most one authentication is kept per provider.
        /// </summary>
        [DataMember]
        public ExternalAuthentication FacebookAuthentication { get; set; }

        [DataMember]
        public ExternalAuthentication GoogleAuthentication { get; set; }

        [DataMember]
        public ExternalAuthentication OutlookAuthentication { get; set; }

        [DataMember]
        public ExternalAuthentication TwitterAuthentication { get; set; }
    }
}
