/*
 * Base note given by a noter, with an optional comment, plus the comments, likes and photos
 * attached to it. The KnownType and BsonKnownTypes attributes let the data contract and MongoDB
 * serializers handle the EvaluatedItemFilm and RoleEvaluateItem subtypes through this base type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EvaluatedItemFilm))]
    [KnownType(typeof(RoleEvaluateItem))]
    [BsonKnownTypes(typeof(EvaluatedItemFilm), typeof(RoleEvaluateItem))]
    public class EvaluatedItem : ICommentables, ILikeables
    {
        public EvaluatedItem()
        {
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
            Photos = new List<Photo>();
        }

        /// <summary>
        /// Copies, by reflection, each property of parent that this object's runtime type also has
        /// with a setter. Values are assigned as they are, so lists are shared with parent and stay
        /// null if parent's are null; a null parent throws.
        /// </summary>
        public EvaluatedItem(EvaluatedItem parent)
        {
            foreach (var property in parent.GetType().GetProperties())
            {
                var propertyInfo = GetType().GetProperty(property.Name);
                if (propertyInfo != null && propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(this, property.GetValue(parent, null), null);
                }
            }
        }

        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public string Noter { get; set; }

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }
    }
}
