namespace Common.Core.Users.UserRankings
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserMultiItemsRanking : UserRanking
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserMultiItemsRanking class.
        /// </summary>
        public UserMultiItemsRanking()
        {
            // Unlike the other rankings, Items is not created here, so it stays null until
            // assigned. Entries may be any UserRankingItem subclass.
            this.Type = UserRankingType.Multi;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets rankings.
        /// </summary>
        [DataMember]
        public List<UserRankingItem> Items { get; set; }

        #endregion
    }
}
