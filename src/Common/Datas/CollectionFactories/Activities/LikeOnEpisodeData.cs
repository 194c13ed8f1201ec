/*
 * Activity for a like on an episode, located by series, season and episode ids, plus the liking
 * user's id.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnEpisodeData : ActivityData, IExtrableSeries
	{
        public LikeOnEpisodeData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnEpisode;
		}
		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
