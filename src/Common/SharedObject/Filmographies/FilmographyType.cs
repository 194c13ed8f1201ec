/*
 * Serializable filmography roles numbered implicitly from Director = 0 to Creator = 6, so an unset
 * value reads as Director.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    [Flags]
    [DataContract]
    public enum FilmographyType
    {
        [EnumMember]
        Director,
        [EnumMember]
        Actor,
        [EnumMember]
        ScriptWriter,
        [EnumMember]
        Producer,
        [EnumMember]
        Music,
        [EnumMember]
        Participant,
        [EnumMember]
        Creator
    }
}
