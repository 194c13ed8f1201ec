/*
 * Movie projection categories numbered 0 to 3 with None last, so an unset field reads as ThisWeek,
 * not None.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum MovieProjectedType
    {
        [EnumMember]
        ThisWeek,
        [EnumMember]
        AlwaysProjected,
        [EnumMember]
        MostConsulted,
        [EnumMember]
        None
    }
}
