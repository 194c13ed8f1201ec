/*
 * Data-contract enum naming four kinds of cinema listing, serialized by member name.
 */
using System.Runtime.Serialization;

namespace Common
{
    [DataContract]
    public enum CinemaPersistType
    {
        [EnumMember]
        CinemaAll, [EnumMember]
        CinemaAlwaysShowing, [EnumMember]
        CinemaReleasesOfTheWeek, [EnumMember]
        CinemaNext
    }
}
