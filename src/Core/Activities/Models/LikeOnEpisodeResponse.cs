/*
 * Feed entry for a like on an episode: a copied base response with Type fixed to LikeOnEpisode,
 * plus the like, series, season, episode and liker.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnEpisodeResponse : ActivityResponse
    {
        public LikeOnEpisodeResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnEpisode;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Series Series { get; set; }
        [DataMember]
        public Season Season { get; set; }
        /// <summary>
        /// A plain Episode here, whereas the note-related entries use EpisodeWithUserGlobalNote.
        /// </summary>
        [DataMember]
        public Episode Episode { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
