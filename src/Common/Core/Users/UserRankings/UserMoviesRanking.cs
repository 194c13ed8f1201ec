/*
 * Holds a ranking of movies with no extra grouping context beyond the shared base fields.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserMoviesRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMoviesRanking class.
        /// </summary>
        public UserMoviesRanking()
        {
            this.Type = UserRankingType.Movies;
            this.Items = new List<UserRankingMovieItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Movie entries. The list starts empty after construction.
        /// </summary>
        [DataMember]
        public List<UserRankingMovieItem> Items { get; set; }

        #endregion
    }
}
