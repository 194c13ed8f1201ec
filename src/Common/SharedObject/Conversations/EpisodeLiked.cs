using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Updaters.Notes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// An episode of a season of the user: his notes on its categories and roles and his critics
    /// </summary>
    [Serializable]
    [DataContract]
    public class EpisodeLiked : ElementBaseLiked, IFilmNotable, IUserFilmCriticable
    {
        /// <summary>
        /// The lists start empty so they can be filled at once. DataContractSerializer does not run
        /// constructors, so deserialized instances can still hold nulls.
        /// </summary>
        public EpisodeLiked()
        {
            Roles = new List<RoleLiked>();
            LocalCritics = new FilmLikedEvaluatePack();
            Critics = new List<ElementBaseLiked>();
        }

        [DataMember]
        public FilmBase Episode { get; set; }

        [DataMember]
        public List<RoleLiked> Roles { get; set; }

        [DataMember]
        public FilmLikedEvaluatePack LocalCritics { get; set; }

        [DataMember]
        public List<ElementBaseLiked> Critics { get; set; }
    }
}
