using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.Suggestions.Movies.FavoritesActors
{
    /// <summary>
    /// A favorite actor of the user with the movies in which the user liked his role
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActorWithMovieLiked : IActorWithMovieLiked
    {
        public ActorWithMovieLiked()
        {
            Movies = new List<ActorWithMovieLikedItem>();
        }

        [DataMember]
        public ActorBase Actor { get; set; }

        [DataMember]
        public List<ActorWithMovieLikedItem> Movies { get; set; }
    }
}
