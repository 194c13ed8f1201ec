/*
 * Activity for a critic written on a series, holding the critic's Guid, the series id and
 * UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CriticOnSeriesData : ActivityData, IActivityCritic, IExtrableSeries
	{
        public CriticOnSeriesData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnSeries;
		}

		[DataMember]
		public Guid CriticId
		{
			get;
			set;
		}

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string UserCritic
		{
			get;
			set;
		}
	}
}
