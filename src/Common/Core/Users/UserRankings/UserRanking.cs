/*
 * Base for every user ranking kind: it keeps the common title, description, date, owner, likes and
 * comments, while each subclass adds its own typed Items list and context fields. A subclass
 * constructor sets Type so that the stored document names its kind. The two attribute lists let a
 * value declared as UserRanking be written and read back as its concrete subclass, both by the
 * data contract serializer and by the MongoDB BSON serializer.
 */
namespace Common.Core.Users.UserRankings
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.Core.Activities;
    using Common.SharedObject;
    using Common.Updaters.Notes;
    using MongoDB.Bson.Serialization.Attributes;

    // When a subclass is added, it must be listed both here and in BsonKnownTypes below. Otherwise
    // the data contract serializer rejects it when it appears where a UserRanking is expected, and
    // the BSON serializer cannot map its stored discriminator back to the subclass.
    [KnownType(typeof(UserActorsByEpisodeRanking))]
    [KnownType(typeof(UserActorsByMovieRanking))]
    [KnownType(typeof(UserActorsBySeasonRanking))]
    [KnownType(typeof(UserActorsBySeriesRanking))]
    [KnownType(typeof(UserActorsRanking))]
    [KnownType(typeof(UserEpisodesByActorRanking))]
    [KnownType(typeof(UserEpisodesByDirectorRanking))]
    [KnownType(typeof(UserEpisodesByTagRanking))]
    [KnownType(typeof(UserEpisodesRanking))]
    [KnownType(typeof(UserMoviesByDirectorRanking))]
    [KnownType(typeof(UserMoviesByTagRanking))]
    [KnownType(typeof(UserMoviesByYearRanking))]
    [KnownType(typeof(UserMoviesRanking))]
    [KnownType(typeof(UserMultiItemsRanking))]
    [KnownType(typeof(UserSeasonsByActorRanking))]
    [KnownType(typeof(UserSeasonsByTagRanking))]
    [KnownType(typeof(UserSeasonsRanking))]
    [KnownType(typeof(UserSeriesByCreatorRanking))]
    [KnownType(typeof(UserSeriesByActorRanking))]
    [KnownType(typeof(UserSeriesByTagRanking))]
    [KnownType(typeof(UserSeriesByYearRanking))]
    [KnownType(typeof(UserSeriesRanking))]
    [KnownType(typeof(UserMoviesByActorRanking))]
    [BsonKnownTypes(
        typeof(UserActorsByEpisodeRanking),
        typeof(UserActorsByMovieRanking),
        typeof(UserActorsBySeasonRanking),
        typeof(UserActorsBySeriesRanking),
        typeof(UserActorsRanking),
        typeof(UserEpisodesByActorRanking),
        typeof(UserEpisodesByDirectorRanking),
        typeof(UserEpisodesByTagRanking),
        typeof(UserEpisodesRanking),
        typeof(UserMoviesByDirectorRanking),
        typeof(UserMoviesByTagRanking),
        typeof(UserMoviesByYearRanking),
        typeof(UserMoviesRanking),
        typeof(UserMultiItemsRanking),
        typeof(UserSeasonsByActorRanking),
        typeof(UserSeasonsByTagRanking),
        typeof(UserSeasonsRanking),
        typeof(UserSeriesByCreatorRanking),
        typeof(UserSeriesByActorRanking),
        typeof(UserSeriesByTagRanking),
        typeof(UserSeriesByYearRanking),
        typeof(UserSeriesRanking),
        typeof(UserMoviesByActorRanking))]
    [DataContract]
    public class UserRanking : Data, ILikeables, ICommentables, IActivityEntityItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UserRanking class.
        /// </summary>
        public UserRanking()
        {
            // Subclass constructors run after this one, so every ranking kind starts with empty
            // Likes and Comments lists. The data contract serializer skips constructors, so after
            // it deserializes a ranking, these lists hold only what the data held.
            this.Likes = new List<Like>();
            // Initialized together with Likes, so both collections can be appended to right after
            // construction.
            this.Comments = new List<LocalComment>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets rankign type.
        /// </summary>
        [DataMember]
        public UserRankingType Type { get; set; }

        /// <summary>
        /// Gets or sets title of ranking.
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets content of ranking.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets rankingDate.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets userId.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets Lkes.
        /// </summary>
        [DataMember]
        public List<Like> Likes { get; set; }

        /// <summary>
        /// Gets or sets comments.
        /// </summary>
        [DataMember]
        public List<LocalComment> Comments { get; set; }

        #endregion
    }
}
