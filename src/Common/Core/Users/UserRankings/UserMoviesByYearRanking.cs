/*
 * Holds a ranking of movies released in one year, using movie entries.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserMoviesByYearRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMoviesByYearRanking class.
        /// </summary>
        public UserMoviesByYearRanking()
        {
            this.Type = UserRankingType.MoviesByYear;
            this.Items = new List<UserRankingMovieItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingMovieItem> Items { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when no year was set.
        /// </summary>
        [DataMember]
        public int Year { get; set; }

        #endregion
    }
}
