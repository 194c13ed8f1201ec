using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A season of a series of the user, with his episodes and critics
    /// </summary>
    [Serializable]
    [DataContract]
    public class SeasonLiked : ElementBaseLiked, IUserFilmCriticable
    {
        public SeasonLiked()
        {
            EpisodeLikeds = new List<EpisodeLiked>();
            Critics = new List<ElementBaseLiked>();
        }

        /// <summary>
        /// Handlers find the user's entry for a season by comparing Season?.Id with the season id.
        /// </summary>
        [DataMember]
        public FilmBase Season { get; set; }

        [DataMember]
        public List<EpisodeLiked> EpisodeLikeds { get; set; }

        [DataMember]
        public List<ElementBaseLiked> Critics { get; set; }
    }
}
