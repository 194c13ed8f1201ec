/*
 * Typed entry for a like on a critic of a season, in the Critics sub-namespace; it holds the
 * critic, the like, series and season, the liking and critic users and photos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class LikeOnCriticSeasonResponse : ActivityResponse
	{
		public LikeOnCriticSeasonResponse(ActivityResponse parent) : base(parent)
		{
			// Set after base(parent) has run, so this kind overrides any Type assigned there.
			Type = ActivityModelType.LikeOnCriticSeason;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public Like Like { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public UserConversations Liker { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
