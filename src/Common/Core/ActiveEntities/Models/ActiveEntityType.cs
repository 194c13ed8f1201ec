/*
 * Data-contract enum naming five kinds of entity: movie, series, season, episode and person.
 */
using System.Runtime.Serialization;

namespace Common.Core.ActiveEntities.Models
{
    [DataContract]
    public enum ActiveEntityType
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
        Person,
    }
}
