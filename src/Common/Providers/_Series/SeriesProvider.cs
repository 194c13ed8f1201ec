/*
 * Queries the series collection in MongoDB: it maps links to ids, loads series by id or link, and
 * filters by people, production year or tag with paging. The simple lookups use the LINQ
 * collection query, while the people, year and tag searches build driver filter definitions and
 * run them through Find.
 */
using Common.Datas;
using Common.SharedObject.ESeries;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.Providers._Series
{
    public class SeriesProvider : ISeriesProvider
    {
        #region Link

        /// <summary>
        /// Returns a (Link, Id) pair for each stored series whose link is in the list; links with
        /// no series produce no pair.
        /// </summary>
        public List<System.Tuple<string, string>> GetSeriesLinkIdsByLinks(IEnumerable<string> links)
        {
            return
                MongoContext.Instance.SeriesFactory.GetCollectionQuery()
                    .Where(a => links.Contains(a.Link))
                    .Select(a => new System.Tuple<string, string>(a.Link, a.Id))
                    .ToList();
        }

        public string GetSeriesIdByLink(string link)
        {
            // Projects only the id, so null comes back when no series has this link.
            return MongoContext.Instance.SeriesFactory.GetCollectionQuery()
               .Where(a => a.Link == link)
               .Select(a => a.Id).FirstOrDefault();
        }

        #endregion
        public Series GetSeriesByUrl(string link)
        {
            return MongoContext.Instance.SeriesFactory.GetSeriesByUrl(link);
        }

        public Series GetSeriesId(string id)
        {
            return MongoContext.Instance.SeriesFactory.GetCollectionQuery()
                .FirstOrDefault(a => a.Id == id);
        }

        public List<Series> GetSeriesListByIds(IEnumerable<string> ids)
        {
            return
                MongoContext.Instance.SeriesFactory.GetCollectionQuery()
                    .Where(a => ids.Contains(a.Id))
                    .ToList();
        }

        /// <summary>
        /// A series matches when any season lists any of the given people among its actors,
        /// directors or writers. The three role filters are separate ElemMatch checks joined with
        /// OR, so an id found in only one role of one season is enough.
        /// </summary>
        public List<Series> GetSeriesWithPersons(List<string> personIds)
        {
            var filterBuilder = Builders<Series>.Filter;
            var seasonFilterBuilder = Builders<Season>.Filter;

            var filterActorsIn = seasonFilterBuilder.ElemMatch(x => x.Actors,
                actor => personIds.Contains(actor.Id));
            var filterDirectorsIn = seasonFilterBuilder.ElemMatch(x => x.Directors,
                director => personIds.Contains(director.Id));
            var filterWritersIn = seasonFilterBuilder.ElemMatch(x => x.Writers,
                writer => personIds.Contains(writer.Id));
            var firstFilterIn = filterBuilder.ElemMatch(x => x.Seasons, filterActorsIn);
            var secondFilterIn = filterBuilder.ElemMatch(x => x.Seasons, filterDirectorsIn);
            var thirdFilterIn = filterBuilder.ElemMatch(x => x.Seasons, filterWritersIn);

            var filterIn = firstFilterIn | secondFilterIn | thirdFilterIn;

            return MongoContext.Instance.SeriesFactory.GetCollection().Find(filterIn).ToList();
        }

        public List<Series> GetSeriesByYear(int year, int start, int offset)
        {
            var fb = Builders<Series>.Filter;
            // Treats each season as one year of airing: ProductionYear 2010 with 3 seasons gives
            // 2013, so the years 2010 through 2013 match.
            var filterIn = fb.Lte(x => x.ProductionYear, year) & fb.Where(x => x.ProductionYear + x.Seasons.Count >= year);
            return
                MongoContext.Instance.SeriesFactory.GetCollection()
                    .Find(filterIn).Skip(start).Limit(offset).ToList();
        }

        public List<Series> GetSeriesByTag(string tag, int start, int offset)
        {
            var filterBuilder = Builders<Series>.Filter;
            // Matches the tag case-insensitively against either a category name or an entry in
            // Tags.
            var categoriesFilter = filterBuilder.ElemMatch(x => x.Categories,
                a => a.Name.ToLower().Equals(tag.ToLower()));
            var tagFilter = filterBuilder.Where(x => x.Tags.Any(a => a.ToLower() == tag.ToLower()));
            var firstFilterIn = categoriesFilter | tagFilter;
            return
                MongoContext.Instance.SeriesFactory.GetCollection()
                    .Find(firstFilterIn).Skip(start).Limit(offset).ToList();
        }

        public List<Series> GetSeries(int start, int offset)
        {
            // No sort is applied, so pages follow the order in which the server returns documents.
            return
                MongoContext.Instance.SeriesFactory.GetCollectionQuery()
                    .Skip(start).Take(offset).ToList();
        }
        
    }
}
