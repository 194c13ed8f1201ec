/*
 * Holds a ranking of movies involving one actor, with the actor embedded as an ActorBase object.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.SharedObject.PersonBases;

    [DataContract]
    public class UserMoviesByActorRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMoviesByActorRanking class.
        /// </summary>
        public UserMoviesByActorRanking()
        {
            // Runs after the base constructor has set up Likes and Comments. It records the
            // ranking kind in the stored data.
            this.Type = UserRankingType.MoviesByActor;
            this.Items = new List<UserRankingMovieItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<UserRankingMovieItem> Items { get; set; }

        /// <summary>
        /// Stored as an embedded object rather than as an id.
        /// </summary>
        [DataMember]
        public ActorBase Actor { get; set; }

        #endregion
    }
}
