/*
 * Typed entry for a comment on a movie's category note; besides the comment and its author it
 * carries the movie, the note, a note list, the noting user and photos, so two users travel
 * together.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.ESeries;
using MongoDB.Bson;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class CommentOnCategoryNoteResponse : ActivityResponse
	{
		public CommentOnCategoryNoteResponse(ActivityResponse parent)
			: base(parent)
		{
			// Set after base(parent) runs, so it wins over any Type the base assigned.
			Type = ActivityModelType.CommentOnCategoryNote;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public MovieWithUserGlobalNote Movie { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public EvaluatedItem CategoryNote { get; set; }
		[DataMember] public List<EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations CategoryNoter { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
