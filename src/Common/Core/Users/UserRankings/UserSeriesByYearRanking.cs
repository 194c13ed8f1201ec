/*
 * Data contract for a user ranking of series from one Year. The constructor sets Type to
 * SeriesByYear and Items to an empty list, and Year stays 0 until it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeriesByYearRanking : UserRanking
    {
        public UserSeriesByYearRanking()
        {
            Type = UserRankingType.SeriesByYear;
            Items = new List<UserRankingSeriesItem>();
        }

        [DataMember]
        public List<UserRankingSeriesItem> Items { get; set; }

        [DataMember]
        public int Year { get; set; }
    }
}
