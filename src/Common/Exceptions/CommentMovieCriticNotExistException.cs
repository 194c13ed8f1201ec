/*
 * Signals a missing comment on a movie critic, with its three ids in the message.
 */
using System;

namespace Common.Exceptions
{
    public class CommentMovieCriticNotExistException : Exception
    {
        public CommentMovieCriticNotExistException()
        {

        }
        /// <summary>
        /// The message order is comment, critic, movie.
        /// </summary>
        public CommentMovieCriticNotExistException(string criticId, string movieId, string commentId)
            : base(string.Format("comment with id {0} of critic {1} of movie {2} doesn't exist", commentId, criticId, movieId))
        {

        }
    }
}
