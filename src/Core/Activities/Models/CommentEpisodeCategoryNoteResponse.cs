/*
 * Feed entry for a comment on a category note of an episode: a copied base response plus the
 * comment, its author, the series, season and episode, the note, its author, and related notes and
 * photos.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class CommentEpisodeCategoryNoteResponse : ActivityResponse
    {
        public CommentEpisodeCategoryNoteResponse(ActivityResponse parent) : base(parent)
        {
            // No list is created here, so Notes and Photos stay null until set.
            Type = ActivityModelType.CommentOnEpisodeCategory;
        }

        [DataMember]
        public LocalComment Comment { get; set; }
        [DataMember]
        public Series Series { get; set; }
        [DataMember]
        public Season Season { get; set; }
        [DataMember]
        public EpisodeWithUserGlobalNote Episode { get; set; }
        [DataMember]
        public UserConversations Commentator { get; set; }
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
