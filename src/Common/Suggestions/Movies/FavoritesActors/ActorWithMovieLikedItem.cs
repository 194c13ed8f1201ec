using System;
using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Suggestions.Movies.FavoritesActors
{
    /// <summary>
    /// A movie the user liked in which a favorite actor plays
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActorWithMovieLikedItem
    {
        [DataMember]
        public FilmBase Movie { get; set; }

        [DataMember]
        public double Degree { get; set; }
    }
}
