/*
 * Typed comment-on-movie activity entry, built from a generic parent response and stamped with its
 * kind, with the comment, movie and commentator left for the caller to set.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class CommentOnMovieResponse : ActivityResponse
	{
		public CommentOnMovieResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnMovie;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Cinema Movie { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
	}
}
