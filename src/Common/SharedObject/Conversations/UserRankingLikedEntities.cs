using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The rankings the user made, liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserRankingLikedEntities
    {
        public UserRankingLikedEntities()
        {
            Elements = new List<UserRankingLiked>();
        }

        [DataMember]
        public List<UserRankingLiked> Elements { get; set; }
    }
}
