/*
 * Data contract recording one link to an external authentication provider: the id given there, the
 * provider and when the link was created.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class ExternalAuthentication
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public ExternalAuthProvider Provider { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }
    }
}
