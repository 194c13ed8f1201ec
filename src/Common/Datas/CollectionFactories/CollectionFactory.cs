/*
 * Wraps one named MongoDB collection of Data items with basic read, page, insert and replace
 * operations. Each call asks the database object for the collection again, and subclasses add
 * their own typed queries.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.Datas.CollectionFactories
{
    public class CollectionFactory<T> where T : Data
    {
        public CollectionFactory(MongoDatabaseBase db, string collectionName)
        {
            Db = db;
            CollectionName = collectionName;
        }

        public MongoDatabaseBase Db { get; }

        public string CollectionName { get; }

        public IMongoCollection<T> GetCollection()
        {
            return Db.GetCollection<T>(CollectionName);
        }

        public IMongoQueryable<T> GetCollectionQuery()
        {
            return GetCollection().AsQueryable();
        }

        public List<T> GetItems()
        {
            return GetCollection().Find(FilterDefinition<T>.Empty).ToList();
        }

        public List<T> GetItems(int start, int offset)
        {
            // Paging skips start documents and returns at most offset of them, in the collection's
            // natural order since no sort is applied; start 10 with offset 5 gives the 11th to
            // 15th.
            return GetCollection().Find(FilterDefinition<T>.Empty).Skip(start).Limit(offset).ToList();
        }

        public void Add(T item)
        {
            GetCollection().InsertOne(item);
        }

        public void Update(T item)
        {
            GetCollection().ReplaceOne(Builders<T>.Filter.Eq(a => a.Id, item.Id), item);
        }
    }
}
