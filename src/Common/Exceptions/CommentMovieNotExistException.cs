/*
 * Signals a missing movie comment, naming the movie and comment ids.
 */
using System;

namespace Common.Exceptions
{
    public class CommentMovieNotExistException : Exception
    {
        public CommentMovieNotExistException()
        {

        }
        /// <summary>
        /// commentId is the second parameter but appears first in the message.
        /// </summary>
        public CommentMovieNotExistException(string movieId, string commentId)
            : base(string.Format("comment with id {0} of movie {1} doesn't exist", commentId, movieId))
        {

        }
    }
}
