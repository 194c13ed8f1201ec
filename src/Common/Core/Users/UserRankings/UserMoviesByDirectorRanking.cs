/*
 * Holds a ranking of movies by one director, with the director embedded as an object next to the
 * movie entries.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.SharedObject.PersonBases;

    [DataContract]
    public class UserMoviesByDirectorRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMoviesByDirectorRanking class.
        /// </summary>
        public UserMoviesByDirectorRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the stored data.
            this.Type = UserRankingType.MoviesByDirector;
            this.Items = new List<UserRankingMovieItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingMovieItem> Items { get; set; }

        /// <summary>
        /// Embedded Director object; it is not a reference id.
        /// </summary>
        [DataMember]
        public Director Director { get; set; }

        #endregion
    }
}
