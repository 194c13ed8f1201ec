/*
 * Holds a ranking of actors for one season of a series, keeping series and season details next to
 * the role entries. UserRanking's known-type lists name this class, so it round-trips through both
 * serializers as a UserRanking.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActorsBySeasonRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserActorsBySeasonRanking class.
        /// </summary>
        public UserActorsBySeasonRanking()
        {
            // Runs after the base constructor has created Likes and Comments. It stores the
            // ranking kind as data.
            this.Type = UserRankingType.ActorsBySeason;
            this.Items = new List<UserRankingRoleItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Role entries, each a person with a role. The list starts empty after construction.
        /// </summary>
        [DataMember]
        public List<UserRankingRoleItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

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
