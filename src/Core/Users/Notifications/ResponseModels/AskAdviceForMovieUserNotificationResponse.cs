/*
 * Response model for an advice-request notification, adding the asker and the movie to the base
 * fields. The constructor passes the parent to the base copy constructor, then sets Type.
 */
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications.ResponseModels
{
	[DataContract]
	public class AskAdviceForMovieUserNotificationResponse : UserNotificationResponse
	{
		public AskAdviceForMovieUserNotificationResponse(UserNotificationResponse parent) : base(parent)
		{
			Type = UserNotificationType.AskAdviceForMovie;
		}

		[DataMember]
		public UserConversations UserSender { get; set; }

		[DataMember]
		public Cinema Movie { get; set; }
	}
}
