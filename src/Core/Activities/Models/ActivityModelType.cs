/*
 * Data-contract enum naming every kind of activity: comments, likes, reactions, notes, critics,
 * favourites and watch lists on movies, series, seasons, episodes, persons and news, along with
 * user rankings, user posts and the comments and likes on them.
 */
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public enum ActivityModelType
    {
        /// <summary>
        /// Members have implicit integer values by position, so CommentOnMovie is 0 and
        /// ReactionOnCommentCategoryNote is 3. Inserting or reordering a member shifts the number
        /// of every later member.
        /// </summary>
        [EnumMember]
        CommentOnMovie,
        [EnumMember]
        CommentOnCategoryNote,
        [EnumMember]
        CommentOnRoleNote,
        [EnumMember]
        ReactionOnCommentCategoryNote,
        [EnumMember]
        ReactionOnCommentMovie,
        [EnumMember]
        ReactionOnCommentRoleNote,
        [EnumMember]
        LikeOnMovie,
        [EnumMember]
        LikeOnCategoryNote,
        [EnumMember]
        LikeOnRoleNote,
        [EnumMember]
        NoteOnMovieCategory,
        [EnumMember]
        NoteOnMovieRole,
        [EnumMember]
        AddAsFavoriteMovie,
        [EnumMember]
        AddAsMovieToWatch,
        [EnumMember]
        AddAsMovieAreadyWatched,

        [EnumMember]
        CommentOnNews,

        [EnumMember]
        LikeOnNews,

        [EnumMember]
        //movie
        CriticOnMovie,
        [EnumMember]
        LikeOnCriticMovie,


        [EnumMember]
        CommentOnCriticMovie,


        [EnumMember]
        //Series
        CriticOnSeries,
        [EnumMember]
        LikeOnCriticSeries,


        [EnumMember]
        CommentOnCriticSeries,
        [EnumMember]
        //Season
        CriticOnSeason,
        [EnumMember]
        LikeOnCriticSeason,
        [EnumMember]
        CommentOnCriticSeason,
        [EnumMember]
        //Episode
        CriticOnEpisode,
        [EnumMember]
        LikeOnCriticEpisode,
        [EnumMember]
        CommentOnCriticEpisode,



        [EnumMember]
        LikeOnSeries,
        [EnumMember]
        LikeOnSeason,
        [EnumMember]
        LikeOnEpisode,

        [EnumMember]
        CommentOnSeries,
        [EnumMember]
        CommentOnSeason,
        [EnumMember]
        CommentOnEpisode,


        [EnumMember]
        NoteOnEpisodeCategory,
        [EnumMember]
        NoteOnEpisodeRole,
        [EnumMember]
        LikeOnEpisodeRole,
        [EnumMember]
        LikeOnEpisodeCategory,
        [EnumMember]
        CommentOnEpisodeRole,
        [EnumMember]
        CommentOnEpisodeCategory,

        [EnumMember]
        CommentOnPerson,
        [EnumMember]
        LikeOnPerson,


        /// <summary>
        /// AutomapBootstrap counts UserRanking and UserPost, together with the four NoteOn…
        /// category and role members, toward a profile's PublicationsCount.
        /// </summary>
        [EnumMember]
        UserRanking,
        [EnumMember]
        CommentOnUserRanking,
        [EnumMember]
        LikeOnUserRanking,

        [EnumMember]
        UserPost,
        [EnumMember]
        CommentOnUserPost,
        [EnumMember]
        LikeOnUserPost,
    }

}
