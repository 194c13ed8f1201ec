/*
 * Signals that no series has the given id; SeriesLikedAdderProvider throws it when a lookup fails.
 */
using System;

namespace Common.Exceptions
{
    public class SeriesNotExistException : Exception
    {
        public SeriesNotExistException()
        {

        }
        public SeriesNotExistException(string seriesId)
            : base(string.Format("Series with id {0} doesn't exist", seriesId))
        {

        }
    }
}
