using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
    /// <summary>
    /// The series of a filmography item, and the season and the episode when the person took part only in them
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmographyItemSeries
    {
        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

        [DataMember]
        public int SeriesYear { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public string SeasonLink { get; set; }

        [DataMember]
        public int SeasonPosition { get; set; }

        [DataMember]
        public string SeasonPhoto { get; set; }

        [DataMember]
        public string EpisodeId { get; set; }

        [DataMember]
        public string EpisodLink { get; set; }

        [DataMember]
        public int EpisodePosition { get; set; }

        [DataMember]
        public string EpisodPhoto { get; set; }
    }
}
