/*
 * Response model for an answer to an advice request, carrying the responder, the movie and the
 * answer type on top of the base fields. The constructor copies the parent's fields through the
 * base constructor, then sets Type to ResponseForMovieAdviceAsking.
 */
using System.Runtime.Serialization;
using Common.Core.Users.ResponseAskAdvices;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications.ResponseModels
{
    [DataContract]
    public class ResponseForMovieAdviceAskingNotificationResponse : UserNotificationResponse
    {
        public ResponseForMovieAdviceAskingNotificationResponse(UserNotificationResponse parent) : base(parent)
        {
            Type = UserNotificationType.ResponseForMovieAdviceAsking;
        }

        [DataMember]
        public UserConversations UserResponder { get; set; }

        [DataMember]
        public Cinema Movie { get; set; }

        [DataMember]
        public ResponseForMovieAdviceAskingType ResponseType { get; set; }
    }
}
