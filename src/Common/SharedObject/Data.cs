using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// Base of every document stored in a MongoDB collection: its id (an ObjectId kept as a string) and the date of its last update
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class Data : ISearchedResult
    {
        [DataMember]
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        [DataMember]
        public DateTime? UpdatedDate { get; set; }

        public virtual string GetName()
        {
            return string.Empty;
        }

        public virtual string GetLink()
        {
            return string.Empty;
        }

        public virtual string GetImage()
        {
            return string.Empty;
        }
    }
}
