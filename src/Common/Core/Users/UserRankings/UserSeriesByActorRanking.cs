/*
 * Data contract for a user ranking of series tied to the one actor held in Actor. The constructor
 * sets Type to SeriesByActor and starts Items as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public class UserSeriesByActorRanking : UserRanking
    {
        public UserSeriesByActorRanking()
        {
            Type = UserRankingType.SeriesByActor;
            Items = new List<UserRankingSeriesItem>();
        }

        [DataMember]
        public List<UserRankingSeriesItem> Items { get; set; }

        [DataMember]
        public ActorBase Actor { get; set; }
    }
}
