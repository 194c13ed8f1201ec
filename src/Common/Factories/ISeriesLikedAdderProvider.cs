/*
 * GetSeries yields a SeriesLiked either from a Series or from a string id.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public interface ISeriesLikedAdderProvider
    {
        SeriesLiked GetSeries(Series series);

        SeriesLiked GetSeries(string id);
    }
}
