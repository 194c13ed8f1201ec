/*
 * Activity for a like on a critic of a series, holding the series id, the critic's Guid, the
 * liking user in Liker, and UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnCriticSeriesData : ActivityData, IExtrableSeries, ILikeActivityCritic
	{
        public LikeOnCriticSeriesData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.LikeOnCriticSeries;
		}

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public Guid CriticId
		{
			get;
			set;
		}

		[DataMember]
		public string Liker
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
