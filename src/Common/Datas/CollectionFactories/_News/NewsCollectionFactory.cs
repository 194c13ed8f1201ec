/*
 * Adds to the generic collection factory a news page query, newest date first, that skips start
 * items and takes offset items.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ENews;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories._News
{
    public class NewsCollectionFactory : CollectionFactory<News>
    {
        public NewsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public List<News> GetNews(int start, int offset)
        {
            return GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
        }
    }
}
