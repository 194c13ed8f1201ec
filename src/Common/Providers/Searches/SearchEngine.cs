/*
 * Turns a text query into loaded entities. ISearchedEntityProvider first matches names in the
 * search index. The matching entity ids are then split by type, and each type's provider resolves
 * them into full objects. The results come back as one merged list, as a grouped top-three per
 * type, as a single-type page, or as a shuffled page of photos. Every provider is resolved from
 * the shared Unity container on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Search.Cache.Models;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using MoreLinq;
using Unity;

namespace Common.Providers.Searches
{
    public class SearchEngine : ISearchEngine
    {
        /// <summary>
        /// Taken from the common container once in the constructor and used to resolve each
        /// provider per call.
        /// </summary>
        private readonly IUnityContainer _container;

        public SearchEngine()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public List<Data> Search(string name, int start, int offset)
        {

            // Paging is applied here to index entries, so a page can come back shorter than offset
            // when some ids no longer resolve.
            List<SearchedEntity> result = _container.Resolve<ISearchedEntityProvider>().Search(name, start, offset);

            List<Cinema> movies =
                _container.Resolve<IMoviesProvider>()
                    .GetMoviesByIds(result.Where(a => a.Type == SearchedEntityType.Movie).Select(a => a.EntityId));

            List<Person> persons =
                _container.Resolve<IPersonsProvider>()
                    .GetPersonsByIds(
                        result.Where(a => a.Type == SearchedEntityType.Person).Select(a => a.EntityId).ToList());

            List<Series> seriesList = _container.Resolve<ISeriesProvider>()
                .GetSeriesListByIds(
                    result.Where(a => a.Type == SearchedEntityType.Series).Select(a => a.EntityId));

            IList<SharedObject.Conversations.UserConversations> users = _container.Resolve<IUserProvider>().
                GetUsers(result.Where(a => a.Type == SearchedEntityType.User).Select(a => a.EntityId));

            // Union drops items that compare equal. Every merged item must implement IPertinence,
            // or the cast throws. The page is then reordered by pertinence across all types, not
            // by index order.
            return movies.Cast<Data>().Union(persons.Cast<Data>()).Union(seriesList.Cast<Data>()).Union(users.Cast<Data>()).Cast<IPertinence>().OrderByDescending(a => a.GetPertinence()).Cast<Data>().ToList();
        }

        public List<Photo> SearchImages(string term, int start, int offset)
        {
            // Always takes the first 1000 index matches and ignores start and offset here; paging
            // is applied to the photos after shuffling.
            List<Core.Search.Cache.Models.SearchedEntity> result = _container.Resolve<ISearchedEntityProvider>().Search(term, 0, 1000);

            List<PhotoWithPersons> moviePhotos =
                _container.Resolve<IMoviesProvider>()
                    .GetMoviesByIds(result.Where(a => a.Type == SearchedEntityType.Movie).Select(a => a.EntityId)).SelectMany(a => a.Photos ?? new List<SharedObject.PhotoWithPersons>()).ToList();

            List<Photo> personPhotos =
                _container.Resolve<IPersonsProvider>()
                    .GetPersonsByIds(
                        result.Where(a => a.Type == SearchedEntityType.Person).Select(a => a.EntityId)).SelectMany(a => a.PromotionalPhotos ?? new HashSet<Photo>()).ToList();

            // Only the first two matching series contribute photos, through their GetPhotos
            // method.
            List<Photo> seriesPhotos = _container.Resolve<ISeriesProvider>().
                GetSeriesListByIds(result.Where(a => a.Type == SearchedEntityType.Series).Take(2).Select(a => a.EntityId)).
                SelectMany(a => a.GetPhotos()).
                ToList();


            // Seeding with the term gives the same shuffle order for the same term. Repeated calls
            // with a growing start can therefore page through one consistent order, as long as the
            // underlying photos stay the same.
            Random rnd = new Random(StableSeed(term));
            return
                moviePhotos.
                    Union(personPhotos).
                    Union(seriesPhotos).
                    OrderBy(a => rnd.Next()).Skip(start).Take(offset).ToList();
        }

        /// <summary>
        /// Computes a hash from the characters alone: h starts at 17 and becomes h*31+c for each
        /// character, wrapping on overflow. For example, "a" gives 17*31+97 = 624, and "ab" gives
        /// 624*31+98 = 19442. Null and empty strings both give 17.
        /// </summary>
        private static int StableSeed(string s)
        {
            unchecked
            {
                int h = 17;
                foreach (char c in s ?? string.Empty)
                    h = h * 31 + c;
                return h;
            }
        }

        /// <summary>
        /// Runs four separate type-filtered index searches, each capped at its top three matches,
        /// so each group holds at most three entities.
        /// </summary>
        public GroupedSearchEntities SearchGroupEntities(string term)
        {
            List<Core.Search.Cache.Models.SearchedEntity> movies = _container.Resolve<ISearchedEntityProvider>().Search(term, Core.Search.Cache.Models.SearchedEntityType.Movie, 0, 3);
            List<Core.Search.Cache.Models.SearchedEntity> series = _container.Resolve<ISearchedEntityProvider>().Search(term, Core.Search.Cache.Models.SearchedEntityType.Series, 0, 3);
            List<Core.Search.Cache.Models.SearchedEntity> persons = _container.Resolve<ISearchedEntityProvider>().Search(term, Core.Search.Cache.Models.SearchedEntityType.Person, 0, 3);
            List<Core.Search.Cache.Models.SearchedEntity> users = _container.Resolve<ISearchedEntityProvider>().Search(term, Core.Search.Cache.Models.SearchedEntityType.User, 0, 3);



            List<Cinema> foundMovies =
                _container.Resolve<IMoviesProvider>()
                    .GetMoviesByIds(movies.Select(a => a.EntityId));

            List<Series> foundSeries = _container.Resolve<ISeriesProvider>().GetSeriesListByIds(series.Select(a => a.EntityId));

            List<Person> foundPersons =
                _container.Resolve<IPersonsProvider>()
                    .GetPersonsByIds(
                        persons.Select(a => a.EntityId));

            IList<SharedObject.Conversations.UserConversations> foundUsers = _container.Resolve<IUserProvider>().
               GetUsers(users.Select(a => a.EntityId));


            // Copies each resolved list into the matching pre-initialized group; entities whose
            // ids did not resolve are absent.
            GroupedSearchEntities entities = new GroupedSearchEntities();
            foundUsers.ForEach(entities.Users.Add);
            foundMovies.ForEach(entities.Movies.Add);
            foundSeries.ForEach(entities.Series.Add);
            foundPersons.ForEach(entities.Persons.Add);

            return entities;

        }

        /// <summary>
        /// Pages the index for a single type, then resolves only through that type's provider.
        /// </summary>
        public List<Data> SearchDataByType(string request, Core.Search.Cache.Models.SearchedEntityType type, int start, int offset)
        {
            List<Data> result = new List<Data>();
            IEnumerable<string> ids = _container.Resolve<ISearchedEntityProvider>().Search(request, type, start, offset).Select(a => a.EntityId);
            // A type with no case here leaves the result empty, although the index search has
            // already run.
            switch (type)
            {
                case SearchedEntityType.Movie:
                    _container.Resolve<IMoviesProvider>()
                    .GetMoviesByIds(ids).ForEach(result.Add);
                    break;
                case SearchedEntityType.Series:
                    _container.Resolve<ISeriesProvider>()
                    .GetSeriesListByIds(ids).ForEach(result.Add);
                    break;
                case SearchedEntityType.Person:
                    _container.Resolve<IPersonsProvider>()
                    .GetPersonsByIds(
                        ids).ForEach(result.Add);
                    break;
                case SearchedEntityType.User:
                    _container.Resolve<IUserProvider>()
                    .GetUsers(ids).ForEach(result.Add);
                    break;
            }
            return result;
        }
    }
}
