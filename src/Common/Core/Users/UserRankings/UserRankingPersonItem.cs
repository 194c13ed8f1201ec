/*
 * Entry type for a person in a ranking, and the base of the role entry used by the actor rankings.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingPersonItem : UserRankingItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingPersonItem class.
        /// </summary>
        public UserRankingPersonItem()
        {
            // Marks the entry as a person. UserRankingRoleItem inherits this constructor and keeps
            // the same tag.
            this.EntityType = UserRankingEntityType.Person;
        }

        #endregion

        #region Properties

        [DataMember]
        public string PersonId { get; set; }

        [DataMember]
        public string PersonName { get; set; }

        [DataMember]
        public string PersonPhoto { get; set; }

        [DataMember]
        public string PersonDescription { get; set; }

        #endregion
    }
}
