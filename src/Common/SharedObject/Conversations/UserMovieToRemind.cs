using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A movie that the user wants to be reminded of, at a date
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserMovieToRemind
    {
        [DataMember]
        public FilmBase Movie { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public UserMovieToRemindStatus Status { get; set; }
    }
}
