/*
 * Activity for a note on a role in an episode. It holds the person id, the Character played, the
 * role-note Guid and its author, plus the season and episode ids, and sets Type after the base
 * copy.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class NoteOnEpisodeRoleData : ActivityData, INoteRole, IExtrableSeries
	{
		public NoteOnEpisodeRoleData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.NoteOnEpisodeRole;
		}

		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public string Character { get; set; }

		[DataMember]
		public Guid RoleNoteId { get; set; }

		[DataMember]
		public string RoleNoterId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

		[DataMember]
		public string EpisodeId { get; set; }
	}
}
