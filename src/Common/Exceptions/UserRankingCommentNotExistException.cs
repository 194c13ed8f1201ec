/*
 * Signals a missing comment on a user ranking, naming both ids.
 */
using System;

namespace Common.Exceptions
{
    public class UserRankingCommentNotExistException : Exception
    {
        public UserRankingCommentNotExistException()
        {

        }
        /// <summary>
        /// commentId is passed second but printed first in the message.
        /// </summary>
        public UserRankingCommentNotExistException(string rankingId, string commentId)
            : base(string.Format("comment with id {0} of user ranking {1} doesn't exist", commentId, rankingId))
        {

        }
    }
}
