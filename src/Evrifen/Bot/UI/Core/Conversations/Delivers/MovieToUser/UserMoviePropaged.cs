using System;
using System.Runtime.Serialization;
using Common.SharedObject.Conversations;

namespace Evrifen.Bot.UI.Core.Conversations.Delivers.MovieToUser
{
    /// <summary>
    /// A movie delivered to a user (shared or notified), to be recorded in the contacts of the sender
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserMoviePropaged : IAddableToUserElements
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string MovieUrl { get; set; }
    }
}
