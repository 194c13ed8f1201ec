/*
 * Loads a batch of movies for activity entries in one provider call, then answers later lookups
 * from that cached list. Load must run first, because until then the list is null; Load returns
 * the same instance so a lookup can be chained onto it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Providers.Movies;
using Common.SharedObject.Cinemas;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesMoviesBulkLoader:IEnititiesBulkLoader
    {
        private readonly IMoviesProvider _moviesProvider;
        private List<Cinema> _movies; 
       
        public ActivitiesMoviesBulkLoader()
        {
            _moviesProvider=UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
        }
        public ActivityEntityType Type
        {
            get { return ActivityEntityType.Movie; }
        }

        public IEnititiesBulkLoader Load(IEnumerable<string> movieIds)
        {
            // Duplicate ids are dropped before the fetch, and each call replaces the previous
            // batch.
            _movies = _moviesProvider.GetMoviesByIds(movieIds.Distinct());
            return this;
        }
        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when the id was not in the loaded batch.
            return _movies.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is lazy: each enumeration scans the requested ids once for every loaded
            // movie.
            return _movies.Where(a => entities.Any(b => a.Id == b));
        }
    }
}
