/*
 * Holds a ranking of seasons of one series that involve one actor, keeping series details and the
 * embedded actor next to the season entries.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.SharedObject.PersonBases;

    [DataContract]
    public class UserSeasonsByActorRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserSeasonsByActorRanking class.
        /// </summary>
        public UserSeasonsByActorRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the stored data.
            this.Type = UserRankingType.SeasonsByActor;
            this.Items = new List<UserRankingSeasonItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingSeasonItem> Items { get; set; }

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

        /// <summary>
        /// Stored as an embedded ActorBase object rather than as an id.
        /// </summary>
        [DataMember]
        public ActorBase Actor { get; set; }

        #endregion
    }
}
