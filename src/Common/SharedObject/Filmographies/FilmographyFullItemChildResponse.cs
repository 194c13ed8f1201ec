using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Filmographies
{
    /// <summary>
    /// A filmography item completed for the page of a person: the movie or the series, the role played and its notes
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmographyFullItemChildResponse : FilmographyItemChild
    {
        public FilmographyFullItemChildResponse()
        {
        }

        public FilmographyFullItemChildResponse(FilmographyItemChild parent) : base(parent)
        {
        }

        [DataMember]
        public Cinema FullFilm { get; set; }

        [DataMember]
        public Series FullSeries { get; set; }

        [DataMember]
        public RoleEntity RoleEntity { get; set; }

        [DataMember]
        public List<EvaluatedItem> RoleNotes { get; set; }

        [DataMember]
        public string RoleActorId { get; set; }

        [DataMember]
        public int RolePosition { get; set; }
    }
}
