/*
 * Signals that a critic is missing from a series, naming both ids.
 */
using System;

namespace Common.Exceptions
{
    public class SeriesCriticNotExistException : Exception
    {
        public SeriesCriticNotExistException()
        {

        }
        /// <summary>
        /// The message keeps parameter order: critic, then series.
        /// </summary>
        public SeriesCriticNotExistException(string criticId, string seriesId)
            : base(string.Format("critic with id {0} of series {1} doesn't exist", criticId, seriesId))
        {

        }
    }
}
