/*
 * Activity for a comment on a user ranking, holding the ranking's string id, the comment's Guid
 * and the commenting user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnUserRankingData : ActivityData, IExtrableUserRanking, IExtrableComment
	{
		public CommentOnUserRankingData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnUserRanking;
		}

		[DataMember]
		public string UserRankingId { get; set; }

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
