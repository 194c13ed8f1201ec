/*
 * Serializable pairing of a Photo with its FilmNotePhotoType, such as Global or User.
 */
using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Core.Images.Providers.Models
{
    [DataContract]
    public class FilmNotePhoto
    {
        [DataMember]
        public Photo Photo { get; set; }
        [DataMember]
        public FilmNotePhotoType Type { get; set; } 
    }
}
