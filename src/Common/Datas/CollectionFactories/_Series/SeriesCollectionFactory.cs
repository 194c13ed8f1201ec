/*
 * Stores and queries Series documents, each holding its seasons and its lists of actors,
 * producers, directors and creators. Lookups go by link, by case-insensitive name, or by a season
 * link resolved to its parent series first. UpdateSeries stamps UpdatedDate and replaces the whole
 * document by Id. The per-role getters reuse the name lookup and return null when no series
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories._Series
{
    public class SeriesCollectionFactory : CollectionFactory<SharedObject.ESeries.Series>
    {
        public SeriesCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public SharedObject.ESeries.Series GetSeriesByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public SharedObject.ESeries.Series GetSeriesByName(string name)
        {
            // Compares lower-cased names, so "Lost" matches "LOST". Series with an empty name are
            // skipped, and the first match wins when several share a name.
            return GetCollectionQuery().FirstOrDefault(a => !string.IsNullOrEmpty(a.Name) && a.Name.ToLower() == name.ToLower());
        }

        public SharedObject.ESeries.Season GetSeasonByUrl(string linkSeason)
        {
            // Finds the single series that contains the season link, then picks that season out of
            // it in memory. Returns null when no series has the link.
            var series = GetCollectionQuery().SingleOrDefault(a => a.Seasons.Any(b => b.Link == linkSeason));
            return series == null ? null : series.Seasons.SingleOrDefault(a => a.Link == linkSeason);
        }

        public int GetSeriesCount()
        {
            return GetCollectionQuery().Count();
        }

        public void UpdateSeries(SharedObject.ESeries.Series series)
        {
            // Uses local time, and the stamp is set on the object passed in before it replaces the
            // stored document.
            series.UpdatedDate = DateTime.Now;
            var seriesFilter = Builders<SharedObject.ESeries.Series>.Filter
                .Eq(s => s.Id, series.Id);

            Db.GetCollection<SharedObject.ESeries.Series>(CollectionName).ReplaceOneAsync(seriesFilter, series).Wait();
        }

        public List<Actor> GetActors(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);
            return serie?.Actors;
        }

        public List<Producer> GetProducers(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);
            return serie?.Producers;
        }

        public List<Director> GetDirectors(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);
            return serie?.Directors;
        }

        public List<Creator> GetCreators(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);
            return serie?.Creators;
        }

        public List<Writer> GetWriters(string entity)
        {
            return null;
        }

        /// <summary>
        /// Evaluated in memory over GetItems. A name with one space, such as "Two Words", splits
        /// into two parts and qualifies.
        /// </summary>
        public IEnumerable<SharedObject.ESeries.Series> GetSeriesWithMultiWordsName()
        {
            return GetItems().Where(a => a.Name.Split(' ').Count() > 1);
        }
    }
}
