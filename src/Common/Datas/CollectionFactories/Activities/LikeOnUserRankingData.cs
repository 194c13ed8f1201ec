/*
 * Activity record for a like on a user ranking: the parent goes to the ActivityData constructor,
 * after which Type is set to LikeOnUserRanking.
 */
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class LikeOnUserRankingData : ActivityData, IExtrableUserRanking
  {
    public LikeOnUserRankingData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.LikeOnUserRanking;
    }

    [DataMember]
    public string UserRankingId { get; set; }
    [DataMember]
    public string LikerId { get; set; }
  }
}
