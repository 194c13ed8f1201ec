/*
 * Activity for a like on a series, holding the series id and the liking user's id.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnSeriesData : ActivityData, IExtrableSeries
	{
        public LikeOnSeriesData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnSeries;
		}
		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
