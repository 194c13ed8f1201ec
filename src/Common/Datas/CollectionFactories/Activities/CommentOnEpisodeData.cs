/*
 * Activity for a comment on an episode, located by series, season and episode string ids. It also
 * holds the comment's Guid and the commenting user's id, with Type assigned after the base copy.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnEpisodeData : ActivityData, IExtrableSeries, IExtrableComment
	{
        public CommentOnEpisodeData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnEpisode;
		}

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
