/*
 * Feed entry for a comment on a user ranking: a copied base response with Type fixed to
 * CommentOnUserRanking, carrying the ranking, the comment, and separate User and Commentator
 * records, all null until set.
 */
using System.Runtime.Serialization;
using Common.Core.Users.UserRankings;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class CommentOnUserRankingResponse : ActivityResponse
    {
        public CommentOnUserRankingResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnUserRanking;
        }

        [DataMember]
        public UserRanking UserRanking { get; set; }
        [DataMember]
        public LocalComment Comment { get; set; }
        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public UserConversations Commentator { get; set; }
    }
}
