/*
 * Feed entry for a comment on a user post: a copied base response with Type fixed to
 * CommentOnUserPost, carrying the post, the comment, and separate User and Commentator records,
 * all null until set.
 */
using System.Runtime.Serialization;
using Common.Core.Users.UserPosts.Models;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class CommentOnUserPostResponse : ActivityResponse
    {
        public CommentOnUserPostResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnUserPost;
        }

        [DataMember]
        public UserPost UserPost { get; set; }
        [DataMember]
        public LocalComment Comment { get; set; }
        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public UserConversations Commentator { get; set; }
    }
}
