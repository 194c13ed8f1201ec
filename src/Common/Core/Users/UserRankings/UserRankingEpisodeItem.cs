/*
 * Entry type for an episode in a ranking, carrying its own series and season ids so that it can be
 * placed without the enclosing ranking's context.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingEpisodeItem : UserRankingItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingEpisodeItem class.
        /// </summary>
        public UserRankingEpisodeItem()
        {
            // Marks the entry as an episode. A reader can tell the item kind from this field
            // without knowing the concrete class.
            this.EntityType = UserRankingEntityType.Episode;
        }

        #endregion

        #region Properties

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public string EpisodeId { get; set; }

        [DataMember]
        public string EpisodeName { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when no value was set.
        /// </summary>
        [DataMember]
        public int EpisodePosition { get; set; }

        [DataMember]
        public string EpisodePhoto { get; set; }

        #endregion
    }
}
