/*
 * Serializable ranking entity kinds, from movie and series down to season and episode, plus
 * person.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public enum UserRankingEntityType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series,
        [EnumMember]
        Season,
        [EnumMember]
        Episode,
        [EnumMember]
        Person
    }
}
