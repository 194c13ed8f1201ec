/*
 * Activity for a comment on a role note about an episode, located by series, season and episode
 * ids. It holds the comment and role-note Guids, the commenter's and noter's ids, and the person
 * and Character of the noted role.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnEpisodeRoleNoteData : ActivityData, IExtrableSeries, IExtrableComment
	{
		public CommentOnEpisodeRoleNoteData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnEpisodeRole;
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
		public Guid RoleNoteId { get; set; }

		[DataMember]
		public string RoleNoterId { get; set; }

		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public string Character { get; set; }
	}
}
