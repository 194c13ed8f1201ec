/*
 * Signals a missing comment on a series critic, naming three ids.
 */
using System;

namespace Common.Exceptions
{
    public class CommentSeriesCriticNotExistException : Exception
    {
        public CommentSeriesCriticNotExistException()
        {

        }
        /// <summary>
        /// The message reads comment, critic, series, while the parameters take critic first.
        /// </summary>
        public CommentSeriesCriticNotExistException(string criticId, string seriesId, string commentId)
            : base(string.Format("comment with id {0} of critic {1} of series {2} doesn't exist", commentId, criticId, seriesId))
        {

        }
    }
}
