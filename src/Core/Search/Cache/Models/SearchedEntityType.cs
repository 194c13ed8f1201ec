/*
 * Serializable kinds of searched entity: Movie, Series, Person and User.
 */
using System.Runtime.Serialization;

namespace Common.Core.Search.Cache.Models
{
    [DataContract]
    public enum SearchedEntityType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series,
        [EnumMember]
        Person,
        [EnumMember]
        User
    }
}
