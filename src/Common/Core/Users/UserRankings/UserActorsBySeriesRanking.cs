/*
 * Holds a ranking of actors across a whole series, keeping only series-level details next to the
 * role entries. It is named in UserRanking's known-type lists for polymorphic storage.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActorsBySeriesRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserActorsBySeriesRanking class.
        /// </summary>
        public UserActorsBySeriesRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the stored data.
            this.Type = UserRankingType.ActorsBySeries;
            this.Items = new List<UserRankingRoleItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Role entries. The list starts empty after construction.
        /// </summary>
        [DataMember]
        public List<UserRankingRoleItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

        #endregion
    }
}
