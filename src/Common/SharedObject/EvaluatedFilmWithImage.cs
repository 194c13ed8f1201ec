using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A note of a user on a category of a movie or an episode, with the image of the category
    /// </summary>
    [Serializable]
    [DataContract]
    public class EvaluatedFilmWithImage : EvaluatedItemFilm
    {
        public EvaluatedFilmWithImage()
        {
        }

        public EvaluatedFilmWithImage(EvaluatedItemFilm parent) : base(parent)
        {
        }

        [DataMember]
        public string Image { get; set; }
    }
}
