/*
 * Typed entry for a comment on a critic of an episode, declared in the Critics sub-namespace so
 * callers need that import; it holds the critic as an EvaluatedItem, the comment, series, season
 * and episode, both users and photos.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Episode = Common.SharedObject.ESeries.Episode;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CommentOnCriticEpisodeResponse : ActivityResponse
	{
		public CommentOnCriticEpisodeResponse(ActivityResponse parent)
			: base(parent)
		{
			// Set after base(parent) runs, so this kind overrides any base-assigned Type.
			Type = ActivityModelType.CommentOnCriticEpisode;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public Episode Episode { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
