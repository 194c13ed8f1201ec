/*
 * A user's entry on an entity, holding its degree, pattern, comment, dates, photos, likes and
 * comments. It is serialized polymorphically together with the FilmItemLiked and RoleLiked
 * subtypes. The copy constructor runs the default constructor first and then copies every readable
 * public property of the parent onto a writable property of the same name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// An item of the user on an entity: his note (degree), pattern, comment, photos, and the likes and comments it received
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(FilmItemLiked))]
    [KnownType(typeof(RoleLiked))]
    [BsonKnownTypes(typeof(FilmItemLiked), typeof(RoleLiked))]
    [BsonIgnoreExtraElements]
    public class ElementBaseLiked : ILikeables, ICommentables, IAddableToUserElements
    {
        public ElementBaseLiked()
        {
            Likes = new List<Like>();
            Comments = new List<LocalComment>();
            Photos = new List<Photo>();
            Date = DateTime.Now;
            // Both dates start out equal, so a fresh entry reads as never updated.
            UpdatedDate = Date;
        }

        public ElementBaseLiked(ElementBaseLiked parent) : this()
        {
            if (parent == null)
                throw new ArgumentNullException(nameof(parent));

            // Properties are read from the parent's runtime type, so a subtype parent's extra
            // values reach a subtype copy but are skipped on a base copy. Lists are copied by
            // reference and shared with the parent, replacing the empty lists created by the
            // default constructor.
            foreach (var property in parent.GetType().GetProperties())
            {
                var propertyInfo = GetType().GetProperty(property.Name);
                if (propertyInfo != null && propertyInfo.CanWrite && property.CanRead)
                {
                    propertyInfo.SetValue(this, property.GetValue(parent, null), null);
                }
            }
        }

        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public double Degree { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }
    }
}
