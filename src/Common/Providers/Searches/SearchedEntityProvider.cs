/*
 * Queries the Mongo SearchedEntities index by case-insensitive substring match on Name, sorted by
 * descending Pertinence. It offers unpaged, paged and type-filtered forms, plus lookup by entity
 * id and a full listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Search.Cache.Models;
using Common.Datas;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Common.Providers.Searches
{
    public class SearchedEntityProvider : ISearchedEntityProvider
    {
        public List<SearchedEntity> Search(string term)
        {
            // Contains already covers StartsWith, so this amounts to a case-insensitive substring
            // match that returns every hit without paging. The term must be non-null.
            return
                MongoContext.Instance.SearchedEntities.GetCollectionQuery().Where(a => a.Name.ToLower().StartsWith(term.ToLower()) || a.Name.ToLower().Contains(term.ToLower())).
                    OrderByDescending(a => a.Pertinence).
                    ToList();
        }

        public List<SearchedEntity> Search(string term, int start, int offset)
        {
            // The term is escaped so regex symbols match literally: "c++" becomes ".*c\+\+.*". A
            // null term becomes empty, and the pattern then matches every name.
            string searchWord = string.Format(".*{0}.*", System.Text.RegularExpressions.Regex.Escape(term ?? string.Empty));

            var filter = Builders<SearchedEntity>.Filter
                .Regex(x => x.Name, BsonRegularExpression.Create(new System.Text.RegularExpressions.Regex(searchWord, System.Text.RegularExpressions.RegexOptions.IgnoreCase)));
            // The sort, Skip and Limit are all sent to the server with the filter, so only the
            // requested page is returned.
            return MongoContext.Instance.SearchedEntities.GetCollection().Find(filter).SortByDescending(a => a.Pertinence).Skip(start).Limit(offset).ToList();
        }
        public SearchedEntity GetSearchedEntityByEntityId(string enityId)
        {
            // Returns null when no index entry refers to this entity.
            return
                MongoContext.Instance.SearchedEntities.GetCollectionQuery().FirstOrDefault(a => a.EntityId == enityId);
        }

        public List<SearchedEntity> Search(string term, SearchedEntityType type, int start, int offset)
        {
            // Same matching as the unpaged form, but restricted to one type, and with Skip and
            // Take applied after sorting. The term must be non-null.
            return
                MongoContext.Instance.SearchedEntities.GetCollectionQuery().Where(a => a.Type == type && (a.Name.ToLower().StartsWith(term.ToLower()) || a.Name.ToLower().Contains(term.ToLower()))).
                    OrderByDescending(a => a.Pertinence).
                    Skip(start).Take(offset).
                    ToList();
        }


        public List<SearchedEntity> GetAll()
        {
            return MongoContext.Instance.SearchedEntities.GetItems();
        }
    }
}
