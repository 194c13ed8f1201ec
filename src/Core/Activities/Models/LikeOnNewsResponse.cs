/*
 * Feed entry for a like on a news item: a copied base response with Type fixed to LikeOnNews, plus
 * the like, the news item and the liker.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnNewsResponse : ActivityResponse
    {
        public LikeOnNewsResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnNews;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public UserNews News { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
