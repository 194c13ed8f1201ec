/*
 * Typed entry for a reaction to a comment on a movie, holding the reply and its parent comment,
 * the movie, and the author of each comment.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class ReactionOnCommentMovieResponse : ActivityResponse
	{
		/// <summary>
		/// Set after base(parent) runs, so this kind wins over any base-assigned Type.
		/// </summary>
		public ReactionOnCommentMovieResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.ReactionOnCommentMovie;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public LocalComment ParentComment { get; set; }
		[DataMember] public Cinema Movie { get; set; }
		[DataMember] public UserConversations CommentatorParentUser { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
	}
}
