/*
 * Keeps every Cinema document from CinemaFactory.GetItems in one shared list, which the private
 * constructor loads and the Instance property hands out. Each read of Instance holds a static
 * lock, counts the collection's documents and rebuilds the list in three cases: there is no
 * instance yet, the count differs from the one stored at load time, or more than ten minutes have
 * passed since loading. The count query runs on every access, even when the cached list is reused.
 */
using System;
using System.Collections.Generic;
using Common.Datas;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Repository
{
    /// <summary>
    /// The movies of the database kept in memory, loaded again when the collection's count changed or after the lifetime
    /// </summary>
    public class CinemaEntitiesCache : List<Cinema>
    {
        private static readonly object Lock = new object();
        private static readonly TimeSpan LifeTime = TimeSpan.FromMinutes(10);
        private static CinemaEntitiesCache _instance;

        private readonly DateTime _loadDate;
        private readonly long _documentsCount;

        private CinemaEntitiesCache(long documentsCount)
            : base(MongoContext.Instance.CinemaFactory.GetItems())
        {
            _loadDate = DateTime.Now;
            _documentsCount = documentsCount;
        }

        public static CinemaEntitiesCache Instance
        {
            get
            {
                lock (Lock)
                {
                    var documentsCount = MongoContext.Instance.CinemaFactory.GetCollection().CountDocuments(FilterDefinition<Cinema>.Empty);
                    if (_instance == null || _instance._documentsCount != documentsCount || DateTime.Now - _instance._loadDate > LifeTime)
                    {
                        _instance = new CinemaEntitiesCache(documentsCount);
                    }
                    return _instance;
                }
            }
        }
    }
}
