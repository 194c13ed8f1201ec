/*
 * Typed entry for a critic written on a movie, in the Critics sub-namespace; it carries photos,
 * the critic, the movie and the critic's user, all left for the caller to set.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CriticOnMovieResponse : ActivityResponse
	{
		public CriticOnMovieResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnMovie;
		}

		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public SharedObject.EvaluatedItem Critic { get; set; }
		[DataMember] public Cinema Movie { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
	}
}
