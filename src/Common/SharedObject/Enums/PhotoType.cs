/*
 * Serializable photo kinds: poster is 0 and image is 1.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Flags]
    [DataContract]
    public enum PhotoType
    {
        [EnumMember]
        poster,
        [EnumMember]
        image
    }
}
