/*
 * Activity for a comment on a series, holding the series id, the comment's Guid and the commenting
 * user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnSeriesData : ActivityData, IExtrableSeries, IExtrableComment
	{
        public CommentOnSeriesData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnSeries;
		}

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
