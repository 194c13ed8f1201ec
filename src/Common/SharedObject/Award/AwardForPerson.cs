using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award (festival, ceremony) of a person with its nominations and prizes
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(AwardForPersonWithImage))]
    [BsonKnownTypes(typeof(AwardForPersonWithImage))]
    public class AwardForPerson : AwardBase
    {
        public AwardForPerson()
        {
        }

        public AwardForPerson(AwardForPerson parent) : base(parent)
        {
        }
    }
}
