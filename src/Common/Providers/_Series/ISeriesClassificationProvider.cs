/*
 * Retrieves a SeriesClassification either by its id string or by a SeriesClassificationType value.
 */
using Common.Datas.CollectionFactories._Series;

namespace Common.Providers._Series
{
    public interface ISeriesClassificationProvider
    {
        SeriesClassification GetClassificationById(string id);

        SeriesClassification GetClassificationByType(SeriesClassificationType type);

    }
}
