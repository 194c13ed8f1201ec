/*
 * Holds a ranking of episodes by one director within a series and season, embedding the director
 * object. UserRanking's known-type lists name this class, so it serializes polymorphically as a
 * UserRanking.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.SharedObject.PersonBases;

    [DataContract]
    public class UserEpisodesByDirectorRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserEpisodesByDirectorRanking class.
        /// </summary>
        public UserEpisodesByDirectorRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the stored data.
            this.Type = UserRankingType.EpisodesByDirector;
            this.Items = new List<UserRankingEpisodeItem>();
        }

        #endregion

        #region Properties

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

        /// <summary>
        /// The director is stored whole as an embedded object rather than as a reference id.
        /// </summary>
        [DataMember]
        public Director Director { get; set; }

        #endregion
    }
}
