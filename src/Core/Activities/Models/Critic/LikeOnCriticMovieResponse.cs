/*
 * Typed entry for a like on a critic of a movie, in the Critics sub-namespace; it holds the
 * critic, the like, the movie, the liking and critic users and photos.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class LikeOnCriticMovieResponse : ActivityResponse
	{
		public LikeOnCriticMovieResponse(ActivityResponse parent) : base(parent)
		{
			// Assigned after the base constructor, so this kind wins over any base Type.
			Type = ActivityModelType.LikeOnCriticMovie;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public Like Like { get; set; }
		[DataMember] public Cinema Movie { get; set; }
		[DataMember] public UserConversations Liker { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
