/*
 * Base for stored notifications. Subclasses add their own fields and are listed in KnownType and
 * BsonKnownTypes, so the data contract serializer and the MongoDB driver can round-trip them where
 * this base type is declared. Any new subclass must be added to both.
 */
using System;
using System.Runtime.Serialization;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.Core.Users.Notifications
{
	[DataContract]
	[KnownType(typeof(AskAdviceForMovieUserNotificationData))]
	[KnownType(typeof(ResponseForMovieAdviceAskingNotificationData))]
	[KnownType(typeof(AdviseMovieToUserNotificationData))]
	[BsonKnownTypes(typeof(AskAdviceForMovieUserNotificationData), typeof(ResponseForMovieAdviceAskingNotificationData), typeof(AdviseMovieToUserNotificationData))]
	public class UserNotificationData : Data, IExtrableElement
	{
		public UserNotificationData(){}

		public UserNotificationData(UserNotificationData parent)
		{
			// Uses reflection to copy each public property of parent's runtime type onto the
			// same-named property of this object. Names this type lacks are skipped by the null
			// check.
			foreach(var property in parent.GetType().GetProperties())
				GetType().GetProperty(property.Name)?.SetValue(this, property.GetValue(parent, null), null);
		}
	
		[DataMember]
		public string UserId { get; set; }

		[DataMember]
		public UserNotificationType Type { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public bool View { get; set; }

		[DataMember]
		public bool Clicked { get; set; }
	}
}
