/*
 * Paged searches returning Data by name or by SearchedEntityType, a paged Photo search, and an
 * unpaged SearchGroupEntities that returns GroupedSearchEntities.
 */
using System.Collections.Generic;
using Common.Core.Search.Cache.Models;
using Common.SharedObject;

namespace Common.Providers.Searches
{
    public interface ISearchEngine
    {
        List<Data> Search(string name,int start,int offset);

        List<Data> SearchDataByType(string request, SearchedEntityType type, int start, int offset);

        List<Photo> SearchImages(string term, int start, int offset);

        GroupedSearchEntities SearchGroupEntities(string term);
    }
}
