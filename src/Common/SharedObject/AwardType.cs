/*
 * Two DataContract members in lower case: appointed (0) and won (1).
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum AwardType
    {
        [EnumMember]
        appointed,
        [EnumMember]
        won

    }
}
