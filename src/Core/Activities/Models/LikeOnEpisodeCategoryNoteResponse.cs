/*
 * Feed entry for a like on an episode category note: a copied base response plus the like, the
 * series, season and episode, the liker, the note, its author, related notes and photos.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnEpisodeCategoryNoteResponse : ActivityResponse
    {
        public LikeOnEpisodeCategoryNoteResponse(ActivityResponse parent) : base(parent)
        {
            // Type is fixed to LikeOnEpisodeCategory after the base copy; Notes and Photos are not
            // created and stay null until set.
            Type = ActivityModelType.LikeOnEpisodeCategory;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Series Series { get; set; }
        [DataMember]
        public Season Season { get; set; }
        [DataMember]
        public EpisodeWithUserGlobalNote Episode { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
        [DataMember]
        public EvaluatedItem CategoryNote { get; set; }
        [DataMember]
        public List<EvaluatedItem> Notes { get; set; }
        [DataMember]
        public UserConversations CategoryNoter { get; set; }
        [DataMember]
        public List<Photo> Photos { get; set; }
    }
}
