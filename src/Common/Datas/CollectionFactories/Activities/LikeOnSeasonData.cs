/*
 * Activity for a like on a season, located by series and season ids, plus the liking user's id.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnSeasonData : ActivityData, IExtrableSeries
	{
        public LikeOnSeasonData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnSeason;
		}
		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
