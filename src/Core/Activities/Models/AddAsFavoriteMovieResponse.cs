/*
 * Feed entry for a movie added as a favorite, built by copying a base response and then fixing
 * Type to AddAsFavoriteMovie.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class AddAsFavoriteMovieResponse : ActivityResponse
    {
        public AddAsFavoriteMovieResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.AddAsFavoriteMovie;
            // Starts as an empty list so items can be added without a null check.
            FavoritesMovies = new List<Cinema>();
        }

        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public Cinema Movie { get; set; }
        [DataMember]
        public List<Cinema> FavoritesMovies { get; set; }
    }
}
