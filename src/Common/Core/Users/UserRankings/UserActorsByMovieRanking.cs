/*
 * Holds a ranking of actors for one movie, keeping the movie's details next to the ranked role
 * entries. It is one of the subclasses named in UserRanking's known-type lists.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserActorsByMovieRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserActorsByMovieRanking class.
        /// </summary>
        public UserActorsByMovieRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the serialized data.
            this.Type = UserRankingType.ActorsByMovie;
            this.Items = new List<UserRankingRoleItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each entry is a role item, so it carries both the person and the role played in this
        /// movie.
        /// </summary>
        [DataMember]
        public List<UserRankingRoleItem> Items { get; set; }

        [DataMember]
        public string MovieId { get; set; }

        [DataMember]
        public string MovieName { get; set; }

        [DataMember]
        public string MoviePhoto { get; set; }

        [DataMember]
        public string MovieDescription { get; set; }

        #endregion
    }
}
