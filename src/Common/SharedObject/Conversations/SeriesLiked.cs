/*
 * A serializable record of a series the user holds, with its own reference plus its season entries
 * and its critics kept as lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A series in the user's list, with his seasons and critics
    /// </summary>
    [Serializable]
    [DataContract]
    public class SeriesLiked : ElementBaseLiked, IUserFilmCriticable
    {
        public SeriesLiked()
        {
            // Both lists start empty, so new instances can be filled without null checks; data
            // contract deserialization does not run this constructor, so it may leave them null.
            SeasonLikeds = new List<SeasonLiked>();
            Critics = new List<ElementBaseLiked>();
        }

        [DataMember]
        public FilmBase Series { get; set; }

        [DataMember]
        public List<SeasonLiked> SeasonLikeds { get; set; }

        [DataMember]
        public List<ElementBaseLiked> Critics { get; set; }
    }
}
