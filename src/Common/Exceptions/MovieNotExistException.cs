/*
 * Signals that no movie has the given id; MovieLikedAdderProvider throws it when a lookup fails.
 */
using System;

namespace Common.Exceptions
{
    public class MovieNotExistException : Exception
    {
        /// <summary>
        /// Leaves the message as Exception's default.
        /// </summary>
        public MovieNotExistException()
        {

        }
        public MovieNotExistException(string movieId)
            : base(string.Format("Movie with id {0} doesn't exist", movieId))
        {

        }
    }
}
