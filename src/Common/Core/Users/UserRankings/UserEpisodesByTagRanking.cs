/*
 * Holds a ranking of episodes that share a tag, scoped by series and season ids. It carries no
 * names or photos for that scope.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserEpisodesByTagRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserEpisodesByTagRanking class.
        /// </summary>
        public UserEpisodesByTagRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind as data.
            this.Type = UserRankingType.EpisodesByTag;
            this.Items = new List<UserRankingEpisodeItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingEpisodeItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        /// <summary>
        /// Free-form string with no format check in this class.
        /// </summary>
        [DataMember]
        public string Tag { get; set; }

        #endregion
    }
}
