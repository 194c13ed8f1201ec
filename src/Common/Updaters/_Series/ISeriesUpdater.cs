/*
 * Single Update method taking a Series.
 */
using Common.SharedObject.ESeries;

namespace Common.Updaters._Series
{
    public interface ISeriesUpdater
    {
        void Update(Series series);
    }
}
