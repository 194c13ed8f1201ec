using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A ranking the user made, liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserRankingLiked : ElementBaseLiked
    {
        [DataMember]
        public string UserRankingId { get; set; }
    }
}
