/*
 * Data contract for a plain user ranking of series. The constructor sets Type to Series and starts
 * Items as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeriesRanking : UserRanking
    {
        public UserSeriesRanking()
        {
            Type = UserRankingType.Series;
            Items = new List<UserRankingSeriesItem>();
        }

        [DataMember]
        public List<UserRankingSeriesItem> Items { get; set; }
    }
}
