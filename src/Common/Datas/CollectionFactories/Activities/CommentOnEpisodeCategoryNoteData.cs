/*
 * Activity for a comment on a category note about an episode, located by series, season and
 * episode ids. It sets Type to CommentOnEpisodeCategory and holds the comment and note Guids with
 * their authors' string ids.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnEpisodeCategoryNoteData : ActivityData, IExtrableSeries, IExtrableComment
	{
		public CommentOnEpisodeCategoryNoteData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnEpisodeCategory;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }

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
	}
}
