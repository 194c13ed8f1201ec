/*
 * Extends a liked film item with an image string, built by copying an existing FilmItemLiked
 * through the base constructor.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class FilmItemLikedWithImage : FilmItemLiked
    {
        public FilmItemLikedWithImage(FilmItemLiked parent) : base(parent)
        {
        }

        [DataMember]
        public string Image { get; set; }
    }
}
