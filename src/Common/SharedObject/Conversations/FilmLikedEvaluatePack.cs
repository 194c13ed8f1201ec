/*
 * Data contract wrapping a list of FilmItemLiked; the constructor starts Elements as an empty
 * list, so callers can add without first creating it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class FilmLikedEvaluatePack
    {
        public FilmLikedEvaluatePack()
        {
            Elements = new List<FilmItemLiked>();
        }

        [DataMember]
        public List<FilmItemLiked> Elements { get; set; }
    }
}
