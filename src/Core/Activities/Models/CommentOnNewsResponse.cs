/*
 * Feed entry for a comment on a news item: a copied base response with Type fixed to
 * CommentOnNews, plus the comment, the news item and the commenting user.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class CommentOnNewsResponse : ActivityResponse
    {
        public CommentOnNewsResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnNews;
        }

        [DataMember]
        public LocalComment Comment { get; set; }
        [DataMember]
        public UserNews News { get; set; }
        [DataMember]
        public UserConversations Commentator { get; set; }
    }
}
