/*
 * Signals that a critic is missing from a movie, naming both ids.
 */
using System;

namespace Common.Exceptions
{
    public class MovieCriticNotExistException : Exception
    {
        public MovieCriticNotExistException()
        {

        }
        /// <summary>
        /// The ids appear in parameter order, critic then movie.
        /// </summary>
        public MovieCriticNotExistException(string criticId, string movieId)
            : base(string.Format("critic with id {0} of movie {1} doesn't exist", criticId, movieId))
        {

        }
    }
}
