/*
 * Activity for a user post, carrying only the copied base values and the UserPost Type.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[Serializable]
	[DataContract]
	public class UserPostData : ActivityData, IExtrableElement
	{
		public UserPostData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.UserPost;
		}
	}
}
