/*
 * Base contract for activity feed entries, holding the activity kind, its id, the acting user's id
 * and its date. A plain instance, such as the factory's output, is passed to a subclass
 * constructor. That constructor copies the matching properties through the protected constructor
 * below, then sets its own Type and extra members.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
    // A DataContract serializer only accepts a derived instance in place of ActivityResponse when
    // that type is listed here, so each new subclass sent as the base type needs its own KnownType
    // entry.
    [Serializable]
    [DataContract]
    [KnownType(typeof (CommentOnMovieResponse))]
    [KnownType(typeof (CommentOnPersonResponse))]
    [KnownType(typeof (CommentOnRoleNoteResponse))]
    [KnownType(typeof (CommentOnCategoryNoteResponse))]

    [KnownType(typeof (ReactionOnCommentCategoryNoteResponse))]
    [KnownType(typeof (ReactionOnCommentMovieResponse))]
    [KnownType(typeof (ReactionOnCommentRoleNoteResponse))]

    [KnownType(typeof (LikeOnRoleNoteResponse))]
    [KnownType(typeof (LikeOnMovieResponse))]
    [KnownType(typeof (LikeOnPersonResponse))]
    [KnownType(typeof (LikeOnCategoryNoteResponse))]

    [KnownType(typeof (NoteOnMovieCategoryResponse))]
    [KnownType(typeof (NoteOnMovieRoleResponse))]

    [KnownType(typeof (AddAsFavoriteMovieResponse))]
    [KnownType(typeof (AddAsMovieAreadyWatchedResponse))]
    [KnownType(typeof (AddAsMovieToWatchResponse))]

    [KnownType(typeof (LikeOnNewsResponse))]
    [KnownType(typeof (CommentOnNewsResponse))]

    //CRITIC
    [KnownType(typeof (Critics.CriticOnMovieResponse))]
    [KnownType(typeof (Critics.CriticOnSeasonResponse))]
    [KnownType(typeof (Critics.CriticOnSeriesResponse))]
    [KnownType(typeof (Critics.CriticEpisodeResponse))]

    [KnownType(typeof (Critics.LikeOnCriticMovieResponse))]
    [KnownType(typeof (Critics.LikeOnCriticSeriesResponse))]
    [KnownType(typeof (Critics.LikeOnCriticSeasonResponse))]
    [KnownType(typeof (Critics.LikeOnCriticEpisodeResponse))]

    [KnownType(typeof (Critics.CommentOnCriticMovieResponse))]
    [KnownType(typeof (Critics.CommentOnCriticSeasonResponse))]
    [KnownType(typeof (Critics.CommentOnCriticEpisodeResponse))]
    [KnownType(typeof (Critics.CommentOnCriticSeriesResponse))]

    //E-SERIES
    [KnownType(typeof (CommentOnSeriesResponse))]
    [KnownType(typeof (CommentOnSeasonResponse))]
    [KnownType(typeof (CommentOnEpisodeResponse))]

    [KnownType(typeof (LikeOnSeriesResponse))]
    [KnownType(typeof (LikeOnSeasonResponse))]
    [KnownType(typeof (LikeOnEpisodeResponse))]

    [KnownType(typeof (NoteOnEpisodeRoleNoteResponse))]
    [KnownType(typeof (NoteOnEpisodeCategoryNoteResponse))]

    [KnownType(typeof (LikeOnEpisodeRoleNoteResponse))]
    [KnownType(typeof (LikeOnEpisodeCategoryNoteResponse))]

    [KnownType(typeof (CommentOnEpisodeRoleNoteResponse))]
    [KnownType(typeof (CommentEpisodeCategoryNoteResponse))]
    //USER RANKING
    [KnownType(typeof (CommentOnUserRankingResponse))]
    [KnownType(typeof (LikeOnUserRankingResponse))]
    [KnownType(typeof (UserRankingResponse))]
    //USER POST
    [KnownType(typeof (UserPostResponse))]
    [KnownType(typeof (LikeOnUserPostResponse))]
    [KnownType(typeof (CommentOnUserPostResponse))]

    public class ActivityResponse
    {
        public ActivityResponse() { }
        // Copies, by name, each public property of the parent's runtime type onto this instance.
        // Names this type lacks are skipped through the null-conditional call, and reference
        // values end up shared rather than cloned. A null parent throws at parent.GetType(). For
        // example, a plain parent with Id "a1" gives a LikeOnMovieResponse with Id "a1", whose
        // Type the subclass constructor then overwrites.
        protected ActivityResponse(ActivityResponse parent)
        {
            foreach (var propertyInfo in parent.GetType().GetProperties())
                GetType().GetProperty(propertyInfo.Name)?.SetValue(this, propertyInfo.GetValue(parent, null), null);
        }

        // Set by each subclass constructor after the copy; a plain instance keeps the enum's
        // default value.
        [DataMember]
        public ActivityModelType Type { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
    }
}
