/*
 * Extends the person entry with the role played, its photo and its position. It is the entry type
 * of the actors-by-movie, series, season and episode rankings.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingRoleItem : UserRankingPersonItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingRoleItem class.
        /// </summary>
        public UserRankingRoleItem()
        {
            // The base constructor already set Person, so role entries carry the same tag as plain
            // person entries. Only their concrete type tells the two apart.
            this.EntityType = UserRankingEntityType.Person;
        }

        #endregion

        #region Properties

        [DataMember]
        public string Role { get; set; }

        [DataMember]
        public string RolePhoto { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when unset. It is separate from the inherited ranking
        /// Position.
        /// </summary>
        [DataMember]
        public int RolePosition { get; set; }

        #endregion
    }
}
