/*
 * Queries the projected movies collection and returns the links of the movies projected in a given
 * way.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public class ProjectedMoviesCollectionFactory : CollectionFactory<ProjectedMovie>
    {
        public ProjectedMoviesCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public IEnumerable<string> GetLinkMovies(MovieProjectedType type)
        {
            // ToList runs the query immediately, so callers get a materialized list rather than a
            // deferred query.
            return GetCollectionQuery().Where(a => a.Type == type).Select(a => a.Link).ToList();
        }
    }
}
