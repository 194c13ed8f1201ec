/*
 * Feed entry for a movie marked as already watched, built by copying a base response and then
 * fixing Type to AddAsMovieAreadyWatched.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class AddAsMovieAreadyWatchedResponse : ActivityResponse
    {
        public AddAsMovieAreadyWatchedResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.AddAsMovieAreadyWatched;
            // Starts empty so notes can be appended without a null check; User and Movie stay null
            // until set.
            Notes = new List<ElementBaseLiked>();
        }

        [DataMember]
        public UserConversations User { get; set; }
        [DataMember]
        public Cinema Movie { get; set; }
        [DataMember]
        public List<ElementBaseLiked> Notes { get; set; }
    }
}
