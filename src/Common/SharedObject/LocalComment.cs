/*
 * A comment with its likes and its replies, each reply being a comment itself, so a thread forms a
 * tree of any depth.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class LocalComment : ICommentables, ILikeables
    {
        public LocalComment()
        {
            // Both lists start empty so replies and likes can be added at once; nothing here
            // assigns Id, so the creator must set it.
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Commentator { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }
    }
}
