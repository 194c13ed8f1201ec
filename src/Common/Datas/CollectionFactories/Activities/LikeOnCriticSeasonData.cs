/*
 * Activity for a like on a critic of a season, which is located by series and season ids. It holds
 * the critic's Guid, the liking user in Liker, and UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnCriticSeasonData : ActivityData, IExtrableSeries, ILikeActivityCritic
	{
        public LikeOnCriticSeasonData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.LikeOnCriticSeason;
		}
		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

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
