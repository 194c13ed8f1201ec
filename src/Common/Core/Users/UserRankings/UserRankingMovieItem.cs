/*
 * Entry type for a movie in a ranking, holding the movie's id, name, photo and description.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingMovieItem : UserRankingItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingMovieItem class.
        /// </summary>
        public UserRankingMovieItem()
        {
            // Marks the entry as a movie so that it can be told apart inside mixed lists.
            this.EntityType = UserRankingEntityType.Movie;
        }

        #endregion

        #region Properties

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
