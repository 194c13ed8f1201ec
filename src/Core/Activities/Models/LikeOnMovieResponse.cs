/*
 * Feed entry for a like on a movie: a copied base response with Type fixed to LikeOnMovie, plus
 * the like, the movie and the user who liked it, all null until set.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnMovieResponse : ActivityResponse
    {
        public LikeOnMovieResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnMovie;
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Cinema Movie { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
