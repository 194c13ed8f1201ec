/*
 * News entity stored as Data, with a title, content, source link, images, a date and the comments
 * and likes it receives. KnownType lets data contract serialization accept a UserNews where a News
 * is declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.ENews
{
    /// <summary>
    /// A news about the cinema taken from a news site, that the users can comment and like
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(UserNews))]
    [BsonIgnoreExtraElements]
    public class News : Data, ICommentables, ILikeables
    {
        /// <summary>
        /// Images, comments and likes start as empty lists, so a new news can receive them without
        /// a null check.
        /// </summary>
        public News()
        {
            Images = new List<string>();
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
        }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public List<string> Images { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

    }
}
