/*
 * Response model for a suggested-movie notification, adding the sender and the movie to the base
 * fields. The constructor passes the parent to the base copy constructor, then sets Type.
 */
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications.ResponseModels
{
	[DataContract]
	public class AdviseMovieToUserNotificationResponse : UserNotificationResponse
	{
		public AdviseMovieToUserNotificationResponse(UserNotificationResponse parent) : base(parent)
		{
			Type = UserNotificationType.AdviseMovieTo;
		}

		[DataMember]
		public UserConversations UserSender { get; set; }

		[DataMember]
		public Cinema Movie { get; set; }
	}
}
