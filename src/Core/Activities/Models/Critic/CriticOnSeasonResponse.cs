/*
 * Typed entry for a critic written on a season, in the Critics sub-namespace; it carries the
 * critic, series and season, photos and the critic's user.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Series = Common.SharedObject.ESeries.Series;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CriticOnSeasonResponse : ActivityResponse
	{
		public CriticOnSeasonResponse(ActivityResponse parent) : base(parent)
		{
			// Assigned after the base constructor, so this kind wins over any Type set there.
			Type = ActivityModelType.CriticOnSeason;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
	}
}
