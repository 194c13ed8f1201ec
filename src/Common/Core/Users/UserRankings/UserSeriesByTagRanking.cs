/*
 * Data contract for a user ranking of series that share one Tag. The constructor sets Type to
 * SeriesByTag and starts Items as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeriesByTagRanking : UserRanking
    {
        public UserSeriesByTagRanking()
        {
            Type = UserRankingType.SeriesByTag;
            Items = new List<UserRankingSeriesItem>();
        }

        [DataMember]
        public List<UserRankingSeriesItem> Items { get; set; }

        [DataMember]
        public string Tag { get; set; }
    }
}
