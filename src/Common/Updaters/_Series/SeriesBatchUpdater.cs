/*
 * Saves a series. A series without an id is added. A series with an id is merged into its stored
 * version, which is then saved. In both cases its search entry is rebuilt.
 */
using System;
using Common.Core.Search.Cache.Models;
using Common.Datas;
using Common.Exceptions;
using Common.Providers._Series;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series
{
    public class SeriesBatchUpdater : EntityUpdater, ISeriesUpdater
    {
        public void Update(Series series)
        {
            if (series == null) throw new ArgumentNullException(nameof(series));

            if (Utility.IsNullOrEmpty(series.Id))
            {
                MongoContext.Instance.SeriesFactory.Add(series);
            }
            else
            {
                var existingSeries = Container.Resolve<ISeriesProvider>().GetSeriesId(series.Id);

                // An id with no stored series is an error, not an insert.
                if (existingSeries == null) throw new SeriesNotExistException(series.Id);

                // Merging onto the stored series keeps its notes, comments and unmatched seasons.
                // The stored series, not the input, is what gets saved.
                Container.Resolve<ISeriesDataCopier>().Copy(series, existingSeries);

                MongoContext.Instance.SeriesFactory.UpdateSeries(existingSeries);
            }

            // The search entry is built from the input series, not from the merged stored one.
            Container.Resolve<ISearchedEntityBuilder>().Build(series, SearchedEntityType.Series);
        }
    }
}
