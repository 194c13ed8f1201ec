using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A post the user wrote, liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserPostLiked : ElementBaseLiked
    {
        [DataMember]
        public string UserPostId { get; set; }
    }
}
