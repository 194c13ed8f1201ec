/*
 * Contract that takes a Series and returns a Series.
 */
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    public interface ISeriesDataReducer
    {
        Series GetSeries(Series series);
    }
}
