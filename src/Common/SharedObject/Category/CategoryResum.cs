using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Category
{
    /// <summary>
    /// A category stored in the categories collection
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class CategoryResum : Data
    {
    }
}
