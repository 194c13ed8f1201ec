/*
 * Typed activity entry for a role note given on a movie, carrying the movie, photos, the role
 * note, a list of related notes and the noting user.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class NoteOnMovieRoleResponse : ActivityResponse
	{
		public NoteOnMovieRoleResponse(ActivityResponse parent) : base(parent)
		{
			// Assigned after base(parent) has run, so this kind overrides any Type the base set.
			Type = ActivityModelType.NoteOnMovieRole;
		}

		[DataMember] public MovieWithUserGlobalNote Movie { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public SharedObject.EvaluatedItem RoleNote { get; set; }
		[DataMember] public List<SharedObject.EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations RoleNoter { get; set; }
	}
}
