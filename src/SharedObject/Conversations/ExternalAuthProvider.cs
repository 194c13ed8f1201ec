/*
 * External authentication providers, numbered implicitly from Facebook = 0 through Twitter = 3.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ExternalAuthProvider
    {
        [EnumMember]
        Facebook,
        [EnumMember]
        Google,
        [EnumMember]
        Outlook,
        [EnumMember]
        Twitter
    }
}
