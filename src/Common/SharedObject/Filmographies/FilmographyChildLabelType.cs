/*
 * Label kinds for filmography child entries, numbered 0 to 3 with Undefined last.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    [DataContract]
    public enum FilmographyChildLabelType
    {
        [EnumMember]
        Job,
        [EnumMember]
        Role,
        [EnumMember]
        Character,
        [EnumMember]
        Undefined
    }
}
