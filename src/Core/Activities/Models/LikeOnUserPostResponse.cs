/*
 * Feed entry for a like on a user post: a copied base response with Type fixed to LikeOnUserPost,
 * carrying the post, the like, and separate User and Liker records, all null until set.
 */
using System.Runtime.Serialization;
using Common.Core.Users.UserPosts.Models;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnUserPostResponse : ActivityResponse
    {
        public LikeOnUserPostResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnUserPost;
        }

        [DataMember]
        public UserPost UserPost { get; set; }
        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
