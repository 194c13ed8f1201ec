/*
 * Feed entry for a like on a user ranking: a copied base response with Type fixed to
 * LikeOnUserRanking, carrying the ranking, the like, and separate User and Liker records, all null
 * until set.
 */
using System.Runtime.Serialization;
using Common.Core.Users.UserRankings;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnUserRankingResponse : ActivityResponse
    {
        public LikeOnUserRankingResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnUserRanking;
        }

        [DataMember]
        public UserRanking UserRanking { get; set; }
        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
