using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Filmographies
{
    /// <summary>
    /// A movie (Film) or a series, season or episode (Series) of the filmography of a person, with the role or the job (Value)
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(FilmographyFullItemChildResponse))]
    [BsonKnownTypes(typeof(FilmographyFullItemChildResponse))]
    public class FilmographyItemChild
    {
        public FilmographyItemChild()
        {
        }

        public FilmographyItemChild(FilmographyItemChild parent)
        {
            Film = parent.Film;
            Series = parent.Series;
            LabelType = parent.LabelType;
            Note = parent.Note;
            Year = parent.Year;
            Value = parent.Value;
        }

        [DataMember]
        public FilmBase Film { get; set; }

        [DataMember]
        public FilmographyItemSeries Series { get; set; }

        [DataMember]
        public FilmographyChildLabelType LabelType { get; set; }

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public int Year { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
