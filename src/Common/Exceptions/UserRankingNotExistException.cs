/*
 * Signals that no user ranking has the given id, and the message includes that id.
 */
using System;

namespace Common.Exceptions
{
    public class UserRankingNotExistException : Exception
    {
        public UserRankingNotExistException()
        {

        }
        public UserRankingNotExistException(string rankingId)
            : base(string.Format("User ranking with id {0} doesn't exist", rankingId))
        {

        }
    }
}
