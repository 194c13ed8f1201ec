/*
 * Serializable result pairing a ranking with the reduced data of the user who owns it.
 */
using Common.Core.Users.UserRankings;
using Common.SharedObject.Conversations;
using System.Runtime.Serialization;

namespace Common.Core.Rankings.Models
{
    [DataContract]
    public class RankingResponse
    {
        [DataMember]
        public UserConversations User { get; set; }

        [DataMember]
        public UserRanking Ranking { get; set; }
    }
}
