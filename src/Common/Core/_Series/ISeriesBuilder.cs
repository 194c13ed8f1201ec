/*
 * Build produces a Series from a series id string.
 */
using Common.SharedObject.ESeries;

namespace Common.Core._Series
{
    public interface ISeriesBuilder
    {
        Series Build(string seriesId);
    }
}
