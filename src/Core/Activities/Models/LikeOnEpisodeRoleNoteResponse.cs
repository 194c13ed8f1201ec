/*
 * Feed entry for a like on an episode role note: a copied base response plus the like, the series,
 * season and episode, photos, the liker, the note, its author and related notes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnEpisodeRoleNoteResponse : ActivityResponse
    {
        public LikeOnEpisodeRoleNoteResponse(ActivityResponse parent) : base(parent)
        {
            // Type is fixed to LikeOnEpisodeRole after the base copy; Photos and Notes are not
            // created and stay null until set.
            Type = ActivityModelType.LikeOnEpisodeRole;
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
        public List<Photo> Photos { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
        [DataMember]
        public EvaluatedItem RoleNote { get; set; }
        [DataMember]
        public List<EvaluatedItem> Notes { get; set; }
        [DataMember]
        public UserConversations RoleNoter { get; set; }
    }
}
