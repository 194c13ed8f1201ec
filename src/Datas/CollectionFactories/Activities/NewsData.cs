/*
 * Declares two news activities, a like and a comment, each holding only the news item's Guid.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.Datas.CollectionFactories.Activities
{


	/// <summary>
	/// This implements no interface of its own beyond those ActivityData already carries.
	/// </summary>
	[DataContract]
	public class LikeOnNewsData : ActivityData
	{
        public LikeOnNewsData(ActivityData parent) : base(parent)
        {
			Type = ActivityModelType.LikeOnNews;
		}


		[DataMember]
		public Guid NewsId { get; set; }
	}

	[DataContract]
	public class CommentOnNewsData : ActivityData
	{
        public CommentOnNewsData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnNews;
		}


		[DataMember]
		public Guid NewsId { get; set; }
	}

}
