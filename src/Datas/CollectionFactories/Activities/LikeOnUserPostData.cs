/*
 * Activity for a like on a user post, holding the like's Guid and the liking user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[Serializable]
	[DataContract]
	public class LikeOnUserPostData : ActivityData, IExtrableElement
	{
		public LikeOnUserPostData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnUserPost;
		}

		[DataMember]
		public Guid LikeId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
