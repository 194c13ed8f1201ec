/*
 * Activity for a score given to a Category of an episode, located by series, season and episode
 * ids. It holds an int Score, which is not range-checked here, and the note's Guid and author id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;
using Common.ExtendedExtensions.Enums;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class NoteOnEpisodeCategoryData : ActivityData, INoteCategory, IExtrableSeries
	{
		public NoteOnEpisodeCategoryData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.NoteOnEpisodeCategory;
		}
		[DataMember]
		public Category Category { get; set; }

		[DataMember]
		public int Score { get; set; }

		[DataMember]
		public Guid CategoryNoteId { get; set; }

		[DataMember]
		public string CategoryNoterId { get; set; }

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }
	}
}
