/*
 * Base for ranking entries: it stores the kind tag, the position and a per-entry note. Its
 * known-type lists let a list typed as UserRankingItem hold any entry subclass through both
 * serializers.
 */
namespace Common.Core.Users.UserRankings
{
    using System.Runtime.Serialization;
    using MongoDB.Bson.Serialization.Attributes;

    /// <summary>
    /// Every entry subclass must appear both here and in BsonKnownTypes. Otherwise a mixed list,
    /// such as the one in UserMultiItemsRanking, cannot be deserialized back into its concrete
    /// types.
    /// </summary>
    [KnownType(typeof(UserRankingMovieItem))]
    [KnownType(typeof(UserRankingSeriesItem))]
    [KnownType(typeof(UserRankingSeasonItem))]
    [KnownType(typeof(UserRankingEpisodeItem))]
    [KnownType(typeof(UserRankingPersonItem))]
    [KnownType(typeof(UserRankingRoleItem))]
    [BsonKnownTypes(typeof(UserRankingMovieItem),
        typeof(UserRankingSeriesItem),
        typeof(UserRankingSeasonItem),
        typeof(UserRankingEpisodeItem),
        typeof(UserRankingPersonItem),
        typeof(UserRankingRoleItem))]
    [DataContract]
    public class UserRankingItem
    {
        #region Properties

        /// <summary>
        /// No constructor here, so a plain UserRankingItem keeps the enum's default value. Each
        /// subclass overwrites it in its own constructor.
        /// </summary>
        [DataMember]
        public UserRankingEntityType EntityType { get; set; }

        /// <summary>
        /// Plain int with no range check in this class, so it reads 0 when unset.
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string Description { get; set; }

        #endregion
    }
}
