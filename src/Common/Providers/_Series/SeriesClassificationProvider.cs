/*
 * Finds a series classification in MongoDB, either by its id or by its type.
 */
using System.Linq;
using MongoDB.Driver.Linq;
using Common.Datas.CollectionFactories._Series;
using Common.Datas;

namespace Common.Providers._Series
{
    public class SeriesClassificationProvider : ISeriesClassificationProvider
    {
        public SeriesClassification GetClassificationById(string id)
        {
            return MongoContext.Instance.SeriesClassification.GetCollectionQuery().
                FirstOrDefault(a => a.Id == id);
        }
        public SeriesClassification GetClassificationByType(SeriesClassificationType type)
        {
            // Returns null when no classification has this type, and the first one found when
            // several share it.
            return MongoContext.Instance.SeriesClassification.GetCollectionQuery().FirstOrDefault(a => a.Type == type);
        }
    }
}
