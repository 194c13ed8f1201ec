/*
 * Feed entry for a like on a series: a copied base response with Type fixed to LikeOnSeries, plus
 * the like, the series and the liker, all null until set.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnSeriesResponse : ActivityResponse
    {
        public LikeOnSeriesResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnSeries;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Series Series { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
