/*
 * Holds a ranking of movies that share a tag string, using movie entries.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserMoviesByTagRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMoviesByTagRanking class.
        /// </summary>
        public UserMoviesByTagRanking()
        {
            this.Type = UserRankingType.MoviesByTag;
            this.Items = new List<UserRankingMovieItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingMovieItem> Items { get; set; }

        /// <summary>
        /// Free-form string with no format check in this class.
        /// </summary>
        [DataMember]
        public string Tag { get; set; }

        #endregion
    }
}
