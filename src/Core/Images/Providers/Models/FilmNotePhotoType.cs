/*
 * Distinguishes global from user film note photos, serializable as a data contract.
 */
using System.Runtime.Serialization;

namespace Common.Core.Images.Providers.Models
{
    [DataContract]
    public enum FilmNotePhotoType
    {
        [EnumMember]
        Global,
        [EnumMember]
        User
    }
}
