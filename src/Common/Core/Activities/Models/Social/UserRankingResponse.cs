/*
 * Typed user-ranking activity entry built from a generic parent response; the constructor stamps
 * the kind, and the ranking and user are set afterwards.
 */
using Common.Core.Users.UserRankings;
using Common.SharedObject.Conversations;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class UserRankingResponse : ActivityResponse
	{
		public UserRankingResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.UserRanking;
		}

		[DataMember] public UserRanking UserRanking { get; set; }
		[DataMember] public UserConversations User { get; set; }
	}
}
