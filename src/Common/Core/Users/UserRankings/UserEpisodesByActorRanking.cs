/*
 * Holds a ranking of episodes that involve one actor within a series and season, storing the actor
 * as an embedded object. It is named in UserRanking's known-type lists.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.SharedObject.PersonBases;

    [DataContract]
    public class UserEpisodesByActorRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserEpisodesByActorRanking class.
        /// </summary>
        public UserEpisodesByActorRanking()
        {
            // Runs after the base constructor has created Likes and Comments. It stores the
            // ranking kind as data.
            this.Type = UserRankingType.EpisodesByActor;
            this.Items = new List<UserRankingEpisodeItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Episode entries; each one repeats its own series and season ids.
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

        /// <summary>
        /// The actor is stored as an embedded ActorBase object rather than as an id string.
        /// </summary>
        [DataMember]
        public ActorBase Actor { get; set; }

        #endregion
    }
}
