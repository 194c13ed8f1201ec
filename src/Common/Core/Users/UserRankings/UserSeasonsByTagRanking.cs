/*
 * Data contract for a user ranking of seasons filtered by a tag within one series. The constructor
 * sets Type to SeasonsByTag and starts Items as an empty list, so callers can add items without a
 * null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeasonsByTagRanking : UserRanking
    {
        public UserSeasonsByTagRanking()
        {
            Type = UserRankingType.SeasonsByTag;
            Items = new List<UserRankingSeasonItem>();
        }

        [DataMember]
        public List<UserRankingSeasonItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string Tag { get; set; }
    }
}
