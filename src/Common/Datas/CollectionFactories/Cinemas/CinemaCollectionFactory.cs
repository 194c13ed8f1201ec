/*
 * Queries the movie collection by id, link, name, tag or category on top of the generic collection
 * factory. The id, link and name lookups go to the database as queries. The tag and category
 * filters first load every movie and then filter in memory.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public class CinemaCollectionFactory : CollectionFactory<Cinema>
    {
        public CinemaCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public Cinema GetCinemaById(string id)
        {
            return GetCollectionQuery().FirstOrDefault(a => a.Id == id);
        }

        public IEnumerable<Cinema> GetCinemasByIds(IEnumerable<string> ids)
        {
            return GetCollection().Find(Builders<Cinema>.Filter.In(a => a.Id, ids)).ToList();
        }

        public Cinema GetCinemaByUrl(string url)
        {
            return GetCollectionQuery().FirstOrDefault(a => a.Link == url);
        }

        public List<Cinema> GetMovieFromCacheByUrls(IEnumerable<string> urls)
        {
            return GetCollection().Find(Builders<Cinema>.Filter.In(a => a.Link, urls)).ToList();
        }

        public List<Cinema> GetCinemasByName(string name)
        {
            // The name search lowercases both sides, so "Alien" matches a stored "ALIENS"; a null
            // name throws at this line.
            var term = name.ToLower();
            return GetCollectionQuery().Where(a => a.Name.ToLower().Contains(term)).ToList();
        }

        public IEnumerable<Cinema> GetCinemaByTags(List<string> tags)
        {
            var terms = tags.Select(a => a.ToLower()).ToList();
            // Tags match case-insensitively by lowercasing both sides, and the result is a lazy
            // filter over a list already loaded in full.
            return GetItems().Where(a => a.GetTags().Any(b => terms.Contains(b.ToLower())));
        }

        public IEnumerable<Cinema> GetCinemaByCategory(List<string> categories)
        {
            var terms = categories.Select(a => a.ToLower()).ToList();
            return GetItems().Where(a => a.GetCategories().Any(b => terms.Contains(b.ToLower())));
        }
    }
}
