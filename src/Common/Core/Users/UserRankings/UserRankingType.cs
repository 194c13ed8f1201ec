/*
 * Kinds of user ranking, serialized through DataContract with every member marked EnumMember; they
 * cover movies, series, seasons, episodes and actors, some narrowed by director, actor, year, tag,
 * creator, movie, series, season or episode, plus Multi.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.UserRankings
{
    [DataContract]
    public enum UserRankingType
    {
        /// <summary>
        /// Numbers are explicit and run without gaps from Multi = 0 to ActorsByEpisode = 22, so
        /// each name keeps its own value; a new member needs an unused number.
        /// </summary>
        [EnumMember]
        Multi = 0,
        [EnumMember]
        Movies = 1,
        [EnumMember]
        MoviesByDirector = 2,
        [EnumMember]
        MoviesByActor = 3,
        [EnumMember]
        MoviesByYear = 4,
        [EnumMember]
        MoviesByTag = 5,
        [EnumMember]
        Series = 6,
        [EnumMember]
        SeriesByCreator = 7,
        [EnumMember]
        SeriesByYear=8,
        [EnumMember]
        SeriesByActor = 9,
        [EnumMember]
        SeriesByTag = 10,
        [EnumMember]
        Seasons = 11,
        [EnumMember]
        SeasonsByTag = 12,
        [EnumMember]
        SeasonsByActor = 13,
        [EnumMember]
        Episodes = 14,
        [EnumMember]
        EpisodesByActor = 15,
        [EnumMember]
        EpisodesByTag = 16,
        [EnumMember]
        EpisodesByDirector = 17,
        [EnumMember]
        Actors=18,
        [EnumMember]
        ActorsByMovie = 19,
        [EnumMember]
        ActorsBySeries = 20,
        [EnumMember]
        ActorsBySeason = 21,
        [EnumMember]
        ActorsByEpisode = 22
    }
}
