/*
 * Read-only queries over the movie collection held by the Mongo context singleton. Some calls go
 * to helper methods on the cinema factory, others build MongoDB filter definitions, and the
 * projected-movie lists first fetch movie links and then load the movies by link. In the paged
 * methods, start is the number of items skipped and offset is the most items returned. The Unity
 * container taken at construction is used only to get the sorter for the filtered listing.
 */
using Common.Containers;
using Common.Datas;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Providers.Movies
{
    public class MoviesProvider : IMoviesProvider
    {
        private readonly IUnityContainer _container;
        public MoviesProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public Cinema GetMovieByUrl(string url)
        {
            return MongoContext.Instance.CinemaFactory.GetCinemaByUrl(url);
        }

        public Cinema GetMovieById(string id)
        {
            return MongoContext.Instance.CinemaFactory.GetCinemaById(id);
        }

        public List<Cinema> GetMoviesByUrlsFromCache(List<string> urls)
        {
            return MongoContext.Instance.CinemaFactory.GetMovieFromCacheByUrls(urls);
        }

        public List<Cinema> GetMoviesByUrls(List<string> urls)
        {
            // Matching is on Link with an $in filter; links with no movie are skipped, and result
            // order is not tied to the order of urls.
            FilterDefinition<Cinema> filter = Builders<Cinema>.Filter.In(x => x.Link, urls);
            return MongoContext.Instance.CinemaFactory.GetCollection().Find(filter).ToList();
        }

        public List<Cinema> GetMoviesByUrls(List<string> urls, int start, int offset)
        {
            FilterDefinition<Cinema> filter = Builders<Cinema>.Filter.In(x => x.Link, urls);
            // Sorting by SeanceNumber descending before skip and limit gives each page a defined
            // order.
            return
                MongoContext.Instance.CinemaFactory.GetCollection()
                    .Find(filter)
                    .SortByDescending(a => a.SeanceNumber)
                    .Skip(start)
                    .Limit(offset)
                    .ToList();
        }


        public List<Cinema> GetMovies(int start, int offset)
        {
            // Newest release comes first, then paging; start 20 and offset 10 return the 21st to
            // 30th movies.
            return
                MongoContext.Instance.CinemaFactory.GetCollectionQuery()
                .OrderByDescending(a => a.ReleaseDate)
                .Skip(start)
                .Take(offset)
                .ToList();
        }

        public List<Cinema> GetMovies(DateTime minDate, DateTime maxDate, int start, int offset)
        {
            FilterDefinitionBuilder<Cinema> builder = Builders<Cinema>.Filter;

            // Both bounds are inclusive, so a movie released exactly at minDate or maxDate is
            // included.
            FilterDefinition<Cinema> filter = builder.And(builder.Gte(x => x.ReleaseDate, minDate),
                builder.Lte(x => x.ReleaseDate, maxDate));

            return
                MongoContext.Instance.CinemaFactory.GetCollection()
                .Find(filter)
                .SortByDescending(a => a.ReleaseDate)
                .Skip(start)
                .Limit(offset)
                .ToList();
        }

        public List<Cinema> GetMovies(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, MoviesSorterType type, int start, int offset)
        {
            FilterDefinitionBuilder<Cinema> builder = Builders<Cinema>.Filter;

            // The date range always applies; categories and tags narrow it only when non-empty,
            // and each added condition is combined with AND.
            FilterDefinition<Cinema> filter = builder.And(builder.Gte(x => x.ReleaseDate, startDate),
                builder.Lte(x => x.ReleaseDate, endDate));

            if (categories != null && categories.Any())
            {
                // A movie qualifies when any of its category names is in the list.
                filter = filter & builder.Where(x => x.Categories.Any(a => categories.Contains(a.Name)));
            }

            if (tags != null && tags.Any())
            {
                // A movie qualifies when any of its tags is in the list.
                filter = filter & builder.Where(x => x.Tags.Any(a => tags.Contains(a)));
            }

            // Order comes from the sorter chosen by type, and skip and limit are applied to the
            // sorted find.
            return
                _container.Resolve<IMoviesSorterBuilder>()
                .GetList(MongoContext.Instance.CinemaFactory.GetCollection().Find(filter), type)
                .Skip(start)
                .Limit(offset)
                .ToList();
        }

        public List<Cinema> GetMoviesByIds(IEnumerable<string> ids)
        {
            return MongoContext.Instance.CinemaFactory.GetCinemasByIds(ids).ToList();
        }

        public List<Cinema> GetMoviesByCategories(List<string> categories, int start, int offset)
        {
            return
                MongoContext.Instance.CinemaFactory.GetCinemaByCategory(categories)
                .OrderByDescending(a => a.ReleaseDate)
                .Skip(start)
                .Take(offset).
                ToList();
        }

        public List<Cinema> GetMoviesWithPerson(List<string> personIds)
        {
            var builder = Builders<Cinema>.Filter;

            // Each ElemMatch tests one person array for an id in the list; OR-ing them keeps a
            // movie where the person is an actor, director or writer. No paging is applied.
            var actorFilter = builder.ElemMatch(x => x.Actors, actor => personIds.Contains(actor.Id));

            var directorFilter = builder.ElemMatch(x => x.Directors, director => personIds.Contains(director.Id));

            var writerFilter = builder.ElemMatch(x => x.Writers, writer => personIds.Contains(writer.Id));

            FilterDefinition<Cinema> filter = actorFilter
                | directorFilter | writerFilter;

            return MongoContext.Instance.CinemaFactory.GetCollection().Find(filter).ToList();
        }

        public List<Cinema> GetMoviesProjectedThisWeek()
        {
            List<string> urls = MongoContext.Instance.ProjectedMovies.GetLinkMovies(SharedObject.MovieProjectedType.ThisWeek).ToList();
            return GetMoviesByUrls(urls);
        }

        public List<Cinema> GetMoviesProjectedThisWeekPaging(int start, int offset)
        {
            IEnumerable<string> urls = MongoContext.Instance.ProjectedMovies.GetLinkMovies(SharedObject.MovieProjectedType.ThisWeek);
            // Paging is applied to the link list before loading, so a page can hold fewer than
            // offset movies when some links have no stored movie.
            return GetMoviesByUrls(urls.Skip(start).Take(offset).ToList());
        }    

        public List<Cinema> GetProjectedMovies(int start, int offset)
        {
            // Uses the same link-first paging as above, over always-projected links.
            List<string> urls = MongoContext.Instance.ProjectedMovies.GetLinkMovies(SharedObject.MovieProjectedType.AlwaysProjected).Skip(start).Take(offset).ToList();
            FilterDefinition<Cinema> filter = Builders<Cinema>.Filter.In(x => x.Link, urls);
            return MongoContext.Instance.CinemaFactory.GetCollection().Find(filter).ToList();
        }

        public List<Cinema> GetMoviesByYear(int year, int start, int offset)
        {
            FilterDefinitionBuilder<Cinema> builder = Builders<Cinema>.Filter;
            // The range covers the whole year up to its last millisecond; a year outside 1 to 9999
            // makes the DateTime constructor throw.
            DateTime dtStart = new DateTime(year, 1, 1);
            DateTime dtEnd = new DateTime(year, 12, 31, 23, 59, 59, 999);

            FilterDefinition<Cinema> filter = builder.And(builder.Gte(x => x.ReleaseDate, dtStart),
                builder.Lte(x => x.ReleaseDate, dtEnd));

            // Skip and limit apply here without a sort.
            return
                MongoContext.Instance.CinemaFactory.GetCollection()
                .Find(filter)
                .Skip(start)
                .Limit(offset)
                .ToList();
        }

        public List<Cinema> GetMoviesByTag(string tag, int start, int offset)
        {
            FilterDefinitionBuilder<Cinema> builder = Builders<Cinema>.Filter;
            // Both sides are lowered, so the tag matches a category name or a tag regardless of
            // case; fc and ft are joined with OR.
            FilterDefinition<Cinema> fc = builder.Where(x => x.Categories.Any(a => a.Name.ToLower() == tag.ToLower()));
            FilterDefinition<Cinema> ft = builder.Where(x => x.Tags.Any(a => a.ToLower() == tag.ToLower()));
            FilterDefinition<Cinema> filter = fc | ft;

            return
                MongoContext.Instance.CinemaFactory.GetCollection()
                .Find(filter)
                .SortByDescending(a => a.ReleaseDate)
                .Skip(start)
                .Limit(offset)
                .ToList();
        }

        public List<Cinema> GetMoviesByTags(List<string> tags, int start, int offset)
        {
            // Ordering by release date and paging are applied to the helper's result.
            return
                MongoContext.Instance.CinemaFactory.GetCinemaByTags(tags)
                    .OrderByDescending(a => a.ReleaseDate)
                    .Skip(start)
                    .Take(offset)
                    .ToList();
        }
    }
}
