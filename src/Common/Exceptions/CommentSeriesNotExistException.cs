/*
 * Signals a missing series comment, naming the series and comment ids.
 */
using System;

namespace Common.Exceptions
{
    public class CommentSeriesNotExistException : Exception
    {
        public CommentSeriesNotExistException()
        {

        }
        /// <summary>
        /// commentId is passed last but printed first.
        /// </summary>
        public CommentSeriesNotExistException(string seriesId, string commentId)
            : base(string.Format("comment with id {0} of series {1} doesn't exist", commentId, seriesId))
        {

        }
    }
}
