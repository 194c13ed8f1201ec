/*
 * Activity for a critic written on a season, which is located by series and season ids. It holds
 * the critic's Guid and UserCritic, and sets Type after the base copy.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CriticOnSeasonData : ActivityData, IActivityCritic, IExtrableSeries
	{
        public CriticOnSeasonData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnSeason;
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
		public string SeasonId { get; set; }

		[DataMember]
		public string UserCritic
		{
			get;
			set;
		}
	}
}
