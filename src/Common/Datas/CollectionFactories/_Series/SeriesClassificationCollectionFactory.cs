/*
 * Binds the generic collection operations to series classifications, adding no queries of its own.
 */
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories._Series
{
    public class SeriesClassificationCollectionFactory : CollectionFactory<SeriesClassification>
    {
        public SeriesClassificationCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
