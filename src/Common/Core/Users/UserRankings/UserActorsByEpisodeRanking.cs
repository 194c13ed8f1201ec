/*
 * Holds a ranking of actors for a single episode of a series, keeping the series, season and
 * episode details next to the ranked entries. The base class's known-type lists name this class,
 * so it can be stored and read back polymorphically as a UserRanking.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActorsByEpisodeRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserActorsByEpisodeRanking class.
        /// </summary>
        public UserActorsByEpisodeRanking()
        {
            // The base UserRanking constructor runs before this line and has already created empty
            // Likes and Comments lists. This line stores the ranking kind as data next to them.
            this.Type = UserRankingType.ActorsByEpisode;
            // Starts with an empty list so callers can add entries right after construction
            // without a null check.
            this.Items = new List<UserRankingRoleItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each entry is a role item: a person together with the role they played.
        /// </summary>
        [DataMember]
        public List<UserRankingRoleItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

        [DataMember]
        public string SeasonId { get; set; }

        [DataMember]
        public string SeasonPhoto { get; set; }

        [DataMember]
        public int SeasonPosition { get; set; }

        [DataMember]
        public string EpisodeId { get; set; }

        [DataMember]
        public int EpisodePosition { get; set; }

        [DataMember]
        public string EpisodeTitle { get; set; }

        [DataMember]
        public string EpisodePhoto { get; set; }

        #endregion
    }
}
