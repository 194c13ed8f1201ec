/*
 * Activity for a comment on a season, located by series and season ids, plus the comment's Guid
 * and the commenting user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnSeasonData : ActivityData, IExtrableSeries, IExtrableComment
	{
        public CommentOnSeasonData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnSeason;
		}

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
