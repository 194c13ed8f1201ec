/*
 * Signals a missing comment on a movie role note, with three ids in its message.
 */
using System;

namespace Common.Exceptions
{
    public class CommentMovieRoleNoteCriticNotExistException : Exception
    {
        public CommentMovieRoleNoteCriticNotExistException()
        {

        }
        /// <summary>
        /// The message order is comment, note, movie, the reverse of the parameters.
        /// </summary>
        public CommentMovieRoleNoteCriticNotExistException(string noteId, string movieId, string commentId)
            : base(string.Format("comment with id {0} of note {1} of movie {2} doesn't exist", commentId, noteId, movieId))
        {

        }
    }
}
