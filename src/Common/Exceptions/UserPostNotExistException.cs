/*
 * Signals that a post is missing for a given user.
 */
using System;

namespace Common.Exceptions
{
    public class UserPostNotExistException : Exception
    {
        public UserPostNotExistException()
        {

        }
        /// <summary>
        /// The message swaps the parameters, giving the post id first and then the user id.
        /// </summary>
        public UserPostNotExistException(string userId, string postId)
            : base(string.Format("Post with id {0} for user {1} doesn't exist", postId, userId))
        {

        }
    }
}
