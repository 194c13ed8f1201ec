/*
 * Supplies fixed lists of activity types for filtering movie-related comment activity. One list
 * holds only direct comments on a movie. The other adds comments on category and role notes and
 * reactions on all three kinds of comment. Each call builds a new list, so a caller can change it
 * without affecting other callers.
 */
using System.Collections.Generic;
using Common.Core.Activities.Models;

namespace Common.Core.Activities
{
    public static class ActivitiesTypesProvider
    {
        public static List<ActivityModelType> GetMovieDirectCommentTypes()
        {
            return new List<ActivityModelType>()
            {
                ActivityModelType.CommentOnMovie
            };
        }


        public static List<ActivityModelType> GetAllMovieCommentTypes()
        {
            return new List<ActivityModelType>()
            {
                ActivityModelType.CommentOnCategoryNote,
                ActivityModelType.CommentOnMovie,
                ActivityModelType.CommentOnRoleNote,
                ActivityModelType.ReactionOnCommentCategoryNote,
                ActivityModelType.ReactionOnCommentMovie,
                ActivityModelType.ReactionOnCommentRoleNote
            };
        }
    }
}
