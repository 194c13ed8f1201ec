using System;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject
{
    /// <summary>
    /// A short reference to a movie (id, name, link and poster)
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmBase : IFilmBase
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Photo { get; set; }
    }
}
