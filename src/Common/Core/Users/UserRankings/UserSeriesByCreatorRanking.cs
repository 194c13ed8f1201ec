/*
 * Data contract for a user ranking of series tied to the one creator held in Creator. The
 * constructor sets Type to SeriesByCreator and starts Items as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeriesByCreatorRanking : UserRanking
    {
        public UserSeriesByCreatorRanking()
        {
            Type = UserRankingType.SeriesByCreator;
            Items = new List<UserRankingSeriesItem>();
        }

        [DataMember]
        public List<UserRankingSeriesItem> Items { get; set; }

        [DataMember]
        public Creator Creator { get; set; }
    }
}
