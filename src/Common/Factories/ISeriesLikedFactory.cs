/*
 * Create builds a SeriesLiked from a Series.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public interface ISeriesLikedFactory
    {
        SeriesLiked Create(Series series);
    }
}
