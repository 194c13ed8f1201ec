/*
 * Feed entry for a movie added to a watch list: a copied base response with Type fixed to
 * AddAsMovieToWatch, plus the user and movie, both null until set.
 */
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class AddAsMovieToWatchResponse : ActivityResponse
    {
        public AddAsMovieToWatchResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.AddAsMovieToWatch;
        }

        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public Cinema Movie { get; set; }
    }
}
