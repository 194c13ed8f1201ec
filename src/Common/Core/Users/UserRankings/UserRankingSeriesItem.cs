/*
 * Entry type for a series in a ranking, holding its id, name, photo and description.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;

    [DataContract]
    public class UserRankingSeriesItem : UserRankingItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRankingSeriesItem class.
        /// </summary>
        public UserRankingSeriesItem()
        {
            // Marks the entry as a series so that it can be told apart inside mixed lists.
            this.EntityType = UserRankingEntityType.Series;
        }

        #endregion

        #region Properties

        [DataMember]
        public string SeriesId { get; set; }

        [DataMember]
        public string SeriesName { get; set; }

        [DataMember]
        public string SeriesPhoto { get; set; }

        [DataMember]
        public string SeriesDescription { get; set; }

        #endregion
    }
}
