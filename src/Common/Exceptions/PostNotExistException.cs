/*
 * Signals that no post has the given id, and the message includes that id.
 */
using System;

namespace Common.Exceptions
{
    public class PostNotExistException : Exception
    {
        public PostNotExistException()
        {

        }
        public PostNotExistException(string postId)
            : base(string.Format("Post with id {0} doesn't exist", postId))
        {

        }
    }
}
