/*
 * Data contract for a user ranking of the seasons of one series, holding the series id, name and
 * photo beside the ranked season items. The constructor sets Type to Seasons and starts Items as
 * an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeasonsRanking : UserRanking
    {
        public UserSeasonsRanking()
        {
            Type = UserRankingType.Seasons;
            Items = new List<UserRankingSeasonItem>();
        }

        [DataMember]
        public List<UserRankingSeasonItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }
    }
}
