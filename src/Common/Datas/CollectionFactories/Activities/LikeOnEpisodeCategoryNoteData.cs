/*
 * Activity for a like on a category note about an episode, located by series, season and episode
 * ids. It sets Type to LikeOnEpisodeCategory and holds the like and note Guids with the liker's
 * and noter's string ids.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnEpisodeCategoryNoteData : ActivityData, IExtrableSeries, ILikeCategoryNotable
	{
		public LikeOnEpisodeCategoryNoteData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnEpisodeCategory;
		}
		#region Implementation of ILikeCategoryNotable

		[DataMember]
		public Guid LikeId { get; set; }

		[DataMember]
		public string LikerId { get; set; }

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }

		[DataMember]
		public Guid CategoryNoteId { get; set; }

		[DataMember]
		public string CategoryNoterId { get; set; }

		#endregion
	}
}
