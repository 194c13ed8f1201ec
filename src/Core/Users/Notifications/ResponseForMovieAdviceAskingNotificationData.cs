/*
 * Stored notification for an answer to an advice request, holding the responder's id, the movie's
 * id and the answer type. Its constructor copies the parent's fields before setting Type, so the
 * copied Type is replaced.
 */
using System.Runtime.Serialization;
using Common.Core.Users.ResponseAskAdvices;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace Common.Core.Users.Notifications
{
	[DataContract]
	public class ResponseForMovieAdviceAskingNotificationData : UserNotificationData, IExtrableMovie
	{
		public ResponseForMovieAdviceAskingNotificationData(UserNotificationData parent) : base(parent)
		{
			Type = UserNotificationType.ResponseForMovieAdviceAsking;
		}

		[DataMember]
		public string UserResponder { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public ResponseForMovieAdviceAskingType ResponseType { get; set; }
	}
}
