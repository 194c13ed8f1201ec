/*
 * Binds the ActiveEntity model to a named MongoDB collection through the shared CollectionFactory
 * base and adds no queries of its own.
 */
using Common.Core.ActiveEntities.Models;
using Common.Core.Search.Cache.Models;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Activities
{
    public class ActiveEntityCollectionFactory : CollectionFactory<ActiveEntity>
    {
        public ActiveEntityCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
