/*
 * Carries one suggested movie with its awards, the user's favourite actors in it, and its tags
 * split into those the user likes and the rest, marked for data contract serialization. The
 * constructor starts every list empty, so a model built without some part still returns empty
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.Suggestions.Movies.FavoritesActors;

namespace Common.Core.Users.Suggestions.Movies.Models
{
    /// <summary>
    /// A movie suggested to a user, as built for him
    /// </summary>
    [Serializable]
    [DataContract]
    public class SuggestedUserMovieModel
    {
        public SuggestedUserMovieModel()
        {
            Awards = new List<AwardForFilmWithImage>();
            Actors = new List<IActorWithMovieLiked>();
            UserTags = new List<string>();
            OtherTags = new List<string>();
        }

        [DataMember]
        public Cinema Movie { get; set; }

        [DataMember]
        public List<AwardForFilmWithImage> Awards { get; set; }

        [DataMember]
        public List<IActorWithMovieLiked> Actors { get; set; }

        [DataMember]
        public List<string> UserTags { get; set; }

        [DataMember]
        public List<string> OtherTags { get; set; }
    }
}
