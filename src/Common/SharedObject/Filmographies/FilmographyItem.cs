using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    /// <summary>
    /// The part of the filmography of a person for one job (actor, director, ...): the movies and series of this job
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmographyItem
    {
        public FilmographyItem()
        {
            Children = new List<FilmographyItemChild>();
        }

        [DataMember]
        public FilmographyType Type { get; set; }

        [DataMember]
        public List<FilmographyItemChild> Children { get; set; }
    }
}
