using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A pattern that a movie of the user had, and when
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmLikedStatusHistoricalItem
    {
        public FilmLikedStatusHistoricalItem()
        {
            Date = DateTime.Now;
        }

        public FilmLikedStatusHistoricalItem(string pattern) : this()
        {
            Pattern = pattern;
        }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
