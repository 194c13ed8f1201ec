/*
 * Base for the site's entities that can be commented on, liked and linked to: a name, a link, and
 * comment and like lists that start out empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Core.Activities;
using Common.SharedObject.Cinemas;
using Common.Updaters.Notes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// Base of the entities of the site (movies, series, persons) that the users can comment and like
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class CommonEntity : Data, ICommentables, ILikeables, ILinkable, IActivityEntityItem
    {
        public CommonEntity()
        {
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        /// <summary>
        /// Returns the Id inherited from Data.
        /// </summary>
        public string GetId()
        {
            return Id;
        }

        public override string GetName()
        {
            return Name;
        }

        public override string GetLink()
        {
            // A missing link comes back as an empty string, while GetName returns Name as it is,
            // null included.
            return Link ?? string.Empty;
        }
    }
}
