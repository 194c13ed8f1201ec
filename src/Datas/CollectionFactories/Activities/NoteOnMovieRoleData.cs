/*
 * Activity for a note on a movie role, holding the person id, the Character played, the role-note
 * Guid and its author's string id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class NoteOnMovieRoleData : ActivityData, INoteRole, IExtrableMovie
	{
        public NoteOnMovieRoleData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.NoteOnMovieRole;
		}

		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public string Character { get; set; }

		[DataMember]
		public Guid RoleNoteId { get; set; }

		[DataMember]
		public string RoleNoterId { get; set; }
	}
}
