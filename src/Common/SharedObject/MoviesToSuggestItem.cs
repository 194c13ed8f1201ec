using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A movie of the list of movies to suggest to a user
    /// </summary>
    [Serializable]
    [DataContract]
    public class MoviesToSuggestItem
    {
        [DataMember]
        public string MovieId { get; set; }

        [DataMember]
        public string Link { get; set; }
    }
}
