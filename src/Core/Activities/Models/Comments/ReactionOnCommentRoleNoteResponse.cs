/*
 * Typed entry for a reaction to a comment on a movie's role note: it holds the reply and the
 * parent comment, the author of each, the movie, the role note with its note list, the noting user
 * and photos.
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
	public class ReactionOnCommentRoleNoteResponse : ActivityResponse
	{
		public ReactionOnCommentRoleNoteResponse(ActivityResponse parent)
			: base(parent)
		{
			// Assigned after the base constructor, so this kind replaces any Type the base set.
			Type = ActivityModelType.ReactionOnCommentRoleNote;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public LocalComment ParentComment { get; set; }
		[DataMember] public MovieWithUserGlobalNote Movie { get; set; }
		[DataMember] public UserConversations CommentatorParentUser { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public EvaluatedItem RoleNote { get; set; }
		[DataMember] public List<EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations RoleNoter { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
