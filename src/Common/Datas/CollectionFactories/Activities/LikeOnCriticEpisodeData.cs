/*
 * Activity for a like on a critic of an episode, which is located by series, season and episode
 * ids. The liking user is stored in Liker, not LikerId, alongside the critic's Guid and
 * UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnCriticEpisodeData : ActivityData, IExtrableSeries, ILikeActivityCritic
	{
        public LikeOnCriticEpisodeData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.LikeOnCriticEpisode;
		}
		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }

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
