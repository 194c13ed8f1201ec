/*
 * Describes an entity that collects comments and likes and is stored through both data contracts
 * and MongoDB. The serializer attributes register the two derived entity kinds, so a value
 * declared as this base type can be read back as its subclass.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.Updaters.Notes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.Core.ActiveEntities.Models
{
    [DataContract]
    [KnownType(typeof(CriticableActiveEntity))]
    [KnownType(typeof(FilmActiveEntity))]
    [BsonKnownTypes(typeof(FilmActiveEntity), typeof(CriticableActiveEntity))]
    public class ActiveEntity : Data, ICommentables, ILikeables
    {
        /// <summary>
        /// Instances built through this constructor start with empty, non-null Comments and Likes
        /// lists.
        /// </summary>
        public ActiveEntity()
        {
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
        }


        [DataMember]
        public string EntityId { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        [DataMember]
        public ActiveEntityType Type { get; set; }
    }
}
