/*
 * Single Update method taking a SearchedEntity from the search cache models.
 */
using Common.Core.Search.Cache.Models;

namespace Common.Updaters.Searches
{
    public interface ISearchedEntityUpdater
    {
        void Update(SearchedEntity entity);
    }
}
