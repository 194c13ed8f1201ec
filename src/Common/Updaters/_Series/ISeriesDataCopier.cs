/*
 * Copy takes a memory Series first, then a database Series.
 */
using Common.SharedObject.ESeries;

namespace Common.Updaters._Series
{
    public interface ISeriesDataCopier
    {
        void Copy(Series memorySeries, Series databaseSeries);
    }
}
