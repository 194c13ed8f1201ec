/*
 * Typed entry for a comment on a critic of a movie, in the Critics sub-namespace; it holds the
 * critic, the comment, the movie, the commenting and critic users and photos, all null until set.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CommentOnCriticMovieResponse : ActivityResponse
	{
		public CommentOnCriticMovieResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnCriticMovie;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Cinema Movie { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
