/*
 * Activity for a critic written on an episode, which is located by series, season and episode ids.
 * It holds the critic's Guid and UserCritic, and sets Type after the base copy.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CriticOnEpisodeData : ActivityData, IActivityCritic, IExtrableSeries
	{
        public CriticOnEpisodeData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnEpisode;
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
		public string EpisodeId { get; set; }

		[DataMember]
		public string UserCritic
		{
			get;
			set;
		}
	}
}
