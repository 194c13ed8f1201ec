/*
 * Holds a ranking of episodes within a series and season, keeping the series name and season
 * details next to the episode entries. It is named in UserRanking's known-type lists.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserEpisodesRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserEpisodesRanking class.
        /// </summary>
        public UserEpisodesRanking()
        {
            // Runs after the base constructor has created Likes and Comments. It stores the
            // ranking kind as data.
            this.Type = UserRankingType.Episodes;
            this.Items = new List<UserRankingEpisodeItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Episode entries. The list starts empty after construction, and each entry also carries
        /// its own series and season ids.
        /// </summary>
        [DataMember]
        public List<UserRankingEpisodeItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public int SeasonPosition { get; set; }

        [DataMember]
        public string SeasonPhoto { get; set; }

        #endregion
    }
}
