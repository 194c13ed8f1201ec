using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The posts the user wrote, liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserPostLikedEntities
    {
        public UserPostLikedEntities()
        {
            Elements = new List<UserPostLiked>();
        }

        [DataMember]
        public List<UserPostLiked> Elements { get; set; }
    }
}
