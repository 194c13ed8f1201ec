/*
 * Feed entry for a like on a season: a copied base response with Type fixed to LikeOnSeason, plus
 * the like, the series, the season and the liker, all null until set.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnSeasonResponse : ActivityResponse
    {
        public LikeOnSeasonResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnSeason;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Series Series { get; set; }
        [DataMember]
        public Season Season { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
