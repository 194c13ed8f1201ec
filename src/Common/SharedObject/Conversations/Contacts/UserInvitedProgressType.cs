/*
 * Invitation progress states numbered from 1, so a default 0 value matches no member.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    [DataContract]
    public enum UserInvitedProgressType
    {
        [EnumMember]
        Invited = 1,
        [EnumMember]
        Registered = 2
    }
}
