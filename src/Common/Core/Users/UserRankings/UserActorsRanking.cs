/*
 * Holds a ranking of people with no movie or series context, so its entries are plain person items
 * rather than role items.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActorsRanking: UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserActorsRanking class.
        /// </summary>
        public UserActorsRanking()
        {
            this.Type = UserRankingType.Actors;
            this.Items = new List<UserRankingPersonItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike the actors-by-context rankings, entries here are UserRankingPersonItem, which has
        /// no role fields.
        /// </summary>
        [DataMember]
        public List<UserRankingPersonItem> Items { get; set; }

        #endregion
    }
}
