/*
 * Typed entry for a critic written on a series, in the Critics sub-namespace; it carries photos,
 * the critic, the series and the critic's user, all left for the caller to set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CriticOnSeriesResponse : ActivityResponse
	{
		public CriticOnSeriesResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnSeries;
		}

		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
	}
}
