/*
 * Creates a base notification with a new ObjectId string as Id, the local current time as
 * UpdatedDate, and the given user id.
 */
using System;
using MongoDB.Bson;

namespace Common.Core.Users.Notifications
{
	public class UserNotificationFactory : IUserNotificationFactory
	{
		public UserNotificationData Create(string userid)
		{
			return new UserNotificationData
			{
				Id = ObjectId.GenerateNewId().ToString(),
				UpdatedDate = DateTime.Now,
				UserId = userid
			};
		}
	}
}
