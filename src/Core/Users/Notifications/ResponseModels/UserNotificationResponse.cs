/*
 * Base response model sent for a user notification. The public constructor serves
 * NotificationResponseFactory. The protected one lets each typed response start from that
 * factory's output by handing it to Utility.TransfertProperties. The KnownType attributes let the
 * data contract serializer handle the three subclasses where this base type is declared, so a new
 * subclass needs its own entry.
 */
using System;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.Core.Users.Notifications.ResponseModels
{
	[DataContract]
	[KnownType(typeof (AskAdviceForMovieUserNotificationResponse))]
	[KnownType(typeof (ResponseForMovieAdviceAskingNotificationResponse))]
    [KnownType(typeof (AdviseMovieToUserNotificationResponse))]
    public class UserNotificationResponse
	{
		public UserNotificationResponse(){}

		protected UserNotificationResponse(UserNotificationResponse parent)
		{
			Utility.TransfertProperties(parent, this);
		}

		[DataMember]
		public UserNotificationType Type { get; set; }

		[DataMember]
		public string Id { get; set; }
	
		[DataMember]
		public string UserId { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public bool View { get; set; }

		[DataMember]
		public bool Clicked { get; set; }
	}
}
