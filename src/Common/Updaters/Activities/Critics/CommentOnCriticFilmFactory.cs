/*
 * Turns a generic activity into a comment-on-critic activity for either a movie or a series,
 * copying the shared fields onto the matching data type.
 */
using System;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public class CommentOnCriticFilmFactory : ICommentOnCriticFilmFactory
    {
        /// <summary>
        /// The same filmId fills MovieId for the Movie type and SeriesId for the Series type. The
        /// userid parameter becomes CommentatorId, and element is the base activity that the new
        /// data object wraps.
        /// </summary>
        public ActivityData CreateData(ActivityData element, Guid criticId, string filmId, string userCritic, Guid commentId,
            string userid, CommentOnCriticFilmType type)
        {
            switch (type)
            {
                case CommentOnCriticFilmType.Movie:
                    return new CommentOnCriticMovieData(element)
                    {
                        CriticId = criticId,
                        MovieId = filmId,
                        CommentatorId = userid,
                        CommentId = commentId,
                        UserCritic = userCritic
                    };
                case CommentOnCriticFilmType.Series:
                    return new CommentOnCriticSeriesData(element)
                    {
                        CriticId = criticId,
                        SeriesId = filmId,
                        CommentatorId = userid,
                        CommentId = commentId,
                        UserCritic = userCritic
                    };
                // Any type other than Movie or Series throws, so callers must pass one of those
                // two values.
                default:
                    throw new InvalidOperationException(nameof(type));
            }
        }
    }
}
