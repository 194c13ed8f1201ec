/*
 * Typed entry for a like on a critic of an episode, in the Critics sub-namespace; it holds the
 * critic, the like, series, season and episode, the liking and critic users and photos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Episode = Common.SharedObject.ESeries.Episode;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class LikeOnCriticEpisodeResponse : ActivityResponse
	{
		public LikeOnCriticEpisodeResponse(ActivityResponse parent) : base(parent)
		{
			// Set after base(parent) runs, so this kind replaces any Type the base assigned.
			Type = ActivityModelType.LikeOnCriticEpisode;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public Like Like { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public Episode Episode { get; set; }
		[DataMember] public UserConversations Liker { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
