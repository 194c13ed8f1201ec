using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// A person invited by the user, known by his email or his phone number, and how far the invitation went
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserInvited
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public UserInvitedProgressType Progress { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }
    }
}
