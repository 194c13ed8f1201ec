/*
 * Typed activity entry for a role note given on an episode, carrying the series, season and
 * episode, the photos, the role note, a list of related notes and the noting user.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class NoteOnEpisodeRoleNoteResponse : ActivityResponse
	{
		public NoteOnEpisodeRoleNoteResponse(ActivityResponse parent)
			: base(parent)
		{
			// Set after the base constructor runs, so this kind wins over any Type the base
			// assigned.
			Type = ActivityModelType.NoteOnEpisodeRole;
		}

		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public EpisodeWithUserGlobalNote Episode { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public EvaluatedItem RoleNote { get; set; }
		[DataMember] public List<EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations RoleNoter { get; set; }
	}
}
