/*
 * Signals a missing season comment, naming the series, season and comment ids.
 */
using System;

namespace Common.Exceptions
{
    public class CommentSeasonNotExistException : Exception
    {
        public CommentSeasonNotExistException()
        {

        }
        /// <summary>
        /// The message order is comment, season, series, the reverse of the parameters.
        /// </summary>
        public CommentSeasonNotExistException(string seriesId, string seasonId, string commentId)
            : base(string.Format("comment with id {0} of season {1} for series {2} doesn't exist", commentId, seasonId, seriesId))
        {

        }
    }
}
