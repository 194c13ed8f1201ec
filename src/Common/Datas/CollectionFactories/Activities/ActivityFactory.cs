/*
 * Builds a bare activity for a user with a fresh MongoDB ObjectId string, the current local time,
 * and Type left at its default.
 */
using MongoDB.Bson;

namespace Common.Datas.CollectionFactories.Activities
{
	public class ActivityFactory : IActivityFactory
	{
		public ActivityData Create(string userid)
		{
			return new ActivityData
			    {
			        Id = ObjectId.GenerateNewId().ToString(),
			        Date = System.DateTime.Now,
			        UserId = userid
			    };
		}
	}
}
