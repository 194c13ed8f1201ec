using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award (festival, ceremony) of a movie or a series with its nominations and prizes
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(AwardForFilmWithImage))]
    [BsonKnownTypes(typeof(AwardForFilmWithImage))]
    public class AwardForFilm : AwardBase
    {
        public AwardForFilm()
        {
        }

        public AwardForFilm(AwardForFilm parent) : base(parent)
        {
        }
    }
}
