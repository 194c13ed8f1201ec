/*
 * Stored notification for a suggested movie, holding the sender's and the movie's ids. The
 * constructor first copies the base fields from parent, then sets Type, so the copied Type is
 * replaced.
 */
using System.Runtime.Serialization;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace Common.Core.Users.Notifications
{
	[DataContract]
	public class AdviseMovieToUserNotificationData : UserNotificationData, IExtrableMovie
	{
		public AdviseMovieToUserNotificationData(UserNotificationData parent) : base(parent)
		{
			Type = UserNotificationType.AdviseMovieTo;
		}

		[DataMember]
		public string UserSender { get; set; }

		[DataMember]
		public string MovieId { get; set; }
	}
}
