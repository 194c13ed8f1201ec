using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award of a movie or a series with the image of the award
    /// </summary>
    [Serializable]
    [DataContract]
    public class AwardForFilmWithImage : AwardForFilm
    {
        public AwardForFilmWithImage()
        {
        }

        public AwardForFilmWithImage(AwardForFilm parent) : base(parent)
        {
        }

        [DataMember]
        public string Image { get; set; }
    }
}
