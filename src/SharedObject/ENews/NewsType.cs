/*
 * Serializable news categories numbered from Shooting = 0 through None = 5, so an unset value
 * reads as Shooting.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.ENews
{
    [DataContract]
    public enum NewsType
    {
        [EnumMember]
        Shooting,
        [EnumMember]
        Stars,
        [EnumMember]
        BoxOffice,
        [EnumMember]
        ProgrammTV,
        [EnumMember]
        Unusual,
        [EnumMember]
        None
    }
}
