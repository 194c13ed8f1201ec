/*
 * Signals a missing comment on a user post, naming both ids.
 */
using System;

namespace Common.Exceptions
{
    public class UserPostCommentNotExistException : Exception
    {
        public UserPostCommentNotExistException()
        {

        }
        /// <summary>
        /// The message puts commentId first, though it is passed second.
        /// </summary>
        public UserPostCommentNotExistException(string postId, string commentId)
            : base(string.Format("comment with id {0} of post {1} doesn't exist", commentId, postId))
        {

        }
    }
}
