/*
 * Typed entry for a comment on a movie's role note; besides the comment and its author it carries
 * the movie, photos, the role note, a note list and the noting user, so two users travel together.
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
	public class CommentOnRoleNoteResponse : ActivityResponse
	{
		public CommentOnRoleNoteResponse(ActivityResponse parent)
			: base(parent)
		{
			// Assigned after the base constructor, so this kind replaces any Type set there.
			Type = ActivityModelType.CommentOnRoleNote;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public MovieWithUserGlobalNote Movie { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public EvaluatedItem RoleNote { get; set; }
		[DataMember] public List<EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations RoleNoter { get; set; }
	}
}
