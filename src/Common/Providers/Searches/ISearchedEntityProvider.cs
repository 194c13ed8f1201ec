/*
 * SearchedEntity queries by term, either unpaged, paged, or paged and filtered by
 * SearchedEntityType, plus GetAll and a single lookup by entity id.
 */
using System.Collections.Generic;
using Common.Core.Search.Cache.Models;

namespace Common.Providers.Searches
{
    public interface ISearchedEntityProvider
    {
        List<SearchedEntity> Search(string term);

        List<SearchedEntity> Search(string term,int start,int offset);

        List<SearchedEntity> GetAll();

        SearchedEntity GetSearchedEntityByEntityId(string enityId);

        List<SearchedEntity> Search(string term,SearchedEntityType type, int start, int offset);
    }
}
