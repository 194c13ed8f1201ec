/*
 * Serializable film status with explicit values, from None = 0 up to Cancelled = 4.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Flags]
    [DataContract]
    public enum FilmStatus
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        InProgress = 1,
        [EnumMember]
        Upcoming = 2,
        [EnumMember]
        Finished = 3,
        [EnumMember]
        Cancelled = 4
    }
}
