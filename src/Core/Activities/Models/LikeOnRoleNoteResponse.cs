/*
 * Feed entry for a like on a movie role note: a copied base response with Type fixed to
 * LikeOnRoleNote, plus the like, the movie, the liker, photos, the note, its author and related
 * notes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnRoleNoteResponse : ActivityResponse
    {
        public LikeOnRoleNoteResponse(ActivityResponse parent) : base(parent)
        {
            // No list is created here, so Photos and Notes stay null until set.
            Type = ActivityModelType.LikeOnRoleNote;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public MovieWithUserGlobalNote Movie { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
        [DataMember]
        public List<Photo> Photos { get; set; }
        [DataMember]
        public EvaluatedItem RoleNote { get; set; }
        [DataMember]
        public List<EvaluatedItem> Notes { get; set; }
        [DataMember]
        public UserConversations RoleNoter { get; set; }
    }
}
