/*
 * Serializable person summary kinds: Award, Movie and Series.
 */
using System.Runtime.Serialization;

namespace Common.Core.Persons.Models
{
    [DataContract]
    public enum PersonSummaryType
    {
        [EnumMember]
        Award,
        [EnumMember]
        Movie,
        [EnumMember]
        Series
    }
}
