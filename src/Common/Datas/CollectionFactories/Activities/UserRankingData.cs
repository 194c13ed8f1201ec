/*
 * Activity for a user ranking, carrying only the ranking's string id beyond the copied base
 * values.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class UserRankingData : ActivityData, IExtrableUserRanking
	{
		public UserRankingData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.UserRanking;
		}

		[DataMember]
		public string UserRankingId { get; set; }
	}
}
