/*
 * Entry type for a season in a ranking, holding its series and season ids, photo and position.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingSeasonItem : UserRankingItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingSeasonItem class.
        /// </summary>
        public UserRankingSeasonItem()
        {
            // Marks the entry as a season so that it can be told apart inside mixed lists.
            this.EntityType = UserRankingEntityType.Season;
        }

        #endregion

        #region Properties

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public string SeasonPhoto { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when no value was set.
        /// </summary>
        [DataMember]
        public int SeasonPosition { get; set; }

        #endregion
    }
}
