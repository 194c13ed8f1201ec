/*
 * Gives typed access to the SearchedEntity collection by passing the database and collection name
 * to the CollectionFactory base.
 */
using Common.Core.Search.Cache.Models;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Searches
{
    public class SearchedEntityCollectionFactory : CollectionFactory<SearchedEntity>
    {
        public SearchedEntityCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
