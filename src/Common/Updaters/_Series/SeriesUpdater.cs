/*
 * Saves a series through the shared Mongo context, adding or updating it depending on whether it
 * has an Id.
 */
using System;
using Common.Datas;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;

namespace Common.Updaters._Series
{
    public class SeriesUpdater : EntityUpdater, ISeriesUpdater
    {
        public void Update(Series series)
        {
            if (series == null) throw new ArgumentNullException(nameof(series));

            // A null or empty Id sends the series to Add; any other Id, even one never stored,
            // goes to UpdateSeries.
            if (Utility.IsNullOrEmpty(series.Id))
            {
                MongoContext.Instance.SeriesFactory.Add(series);
            }
            else
            {
                MongoContext.Instance.SeriesFactory.UpdateSeries(series);
            }
        }
    }
}
