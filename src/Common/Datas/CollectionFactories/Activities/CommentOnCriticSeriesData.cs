/*
 * Activity for a comment on a critic of a series, identified only by SeriesId. Apart from that it
 * holds the same comment Guid, critic Guid, commentator and UserCritic fields as the other
 * critic-comment activities.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnCriticSeriesData : ActivityData, IExtrableSeries, IActivityCritic, IExtrableComment
	{
        public CommentOnCriticSeriesData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnCriticSeries;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public Guid CriticId
		{
			get;
			set;
		}

		[DataMember]
		public string CommentatorId
		{
			get;
			set;
		}

		[DataMember]
		public string UserCritic
		{
			get;
			set;
		}
	}
}
