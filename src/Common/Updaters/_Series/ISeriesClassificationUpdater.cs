/*
 * Single Update method taking a SeriesClassification.
 */
using Common.Datas.CollectionFactories._Series;

namespace Common.Updaters._Series
{
    public interface ISeriesClassificationUpdater
    {
        void Update(SeriesClassification seriesClassification);
    }
}
