/*
 * Saves a searched entity. An entity with a null or empty Id is added as new, and any other entity
 * is updated in the searched-entities collection.
 */
using Common.Core.Search.Cache.Models;
using Common.Datas;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Searches
{
    public class SeachedEntityUpdater : ISearchedEntityUpdater
    {
        public void Update(SearchedEntity entity)
        {
            if (entity.Id.IsNullOrEmpty())
            {
                MongoContext.Instance.SearchedEntities.Add(entity);
            }
            else
            {
                MongoContext.Instance.SearchedEntities.Update(entity);
            }
        }
    }
}
