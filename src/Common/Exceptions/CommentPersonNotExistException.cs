/*
 * Signals a missing comment on a person, naming both ids.
 */
using System;

namespace Common.Exceptions
{
    public class CommentPersonNotExistException : Exception
    {
        public CommentPersonNotExistException()
        {

        }
        /// <summary>
        /// The message puts commentId before personId.
        /// </summary>
        public CommentPersonNotExistException(string personId, string commentId)
            : base(string.Format("comment with id {0} of person {1} doesn't exist", commentId, personId))
        {

        }
    }
}
