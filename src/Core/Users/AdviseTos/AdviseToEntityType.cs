/*
 * Serializable advise-to entity kinds: Movie and Series.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.AdviseTos
{
    [DataContract]
    public enum AdviseToEntityType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series
    }
}
