/*
 * Serializable video kinds numbered implicitly, from none = 0 through extract = 4.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Flags]
    [DataContract]
    public enum VideoType
    {
        [EnumMember]
        none,
        [EnumMember]
        teaser,
        [EnumMember]
        trailer,
        [EnumMember]
        emission,
        [EnumMember]
        extract
    }
}
