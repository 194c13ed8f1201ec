/*
 * Returns one page of series for a classification type: it reads the classification's ordered id
 * list, takes a window of it, loads those series, fills in a placeholder poster where the photo is
 * empty and restores the classification order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;
using Common.Containers;
using Common.Datas.CollectionFactories._Series;
using Common.Providers._Series;
using Common.Resources;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core._Series
{
    public class SeriesListProvider : ISeriesListProvider
    {
        private readonly ILogger _logger;

        private readonly ISeriesClassificationProvider _seriesClassificationProvider;
        private readonly ISeriesProvider _seriesProvider;

        private SeriesListProvider()
        {
            var container = UnityContainerCommon.GetContainer();
            this._seriesClassificationProvider = container.Resolve<ISeriesClassificationProvider>();
            this._seriesProvider = container.Resolve<ISeriesProvider>();
        }

        /// <summary>
        /// The logger is required because an empty classification is reported through it.
        /// </summary>
        public SeriesListProvider(ILogger logger) : this()
        {
            this._logger = logger;
        }

        public List<Series> GetListSeries(SeriesClassificationType type, int start, int offset)
        {
            SeriesClassification seriesList = this._seriesClassificationProvider.GetClassificationByType(type);
            // A missing classification, or one with no series ids, logs an error and yields an
            // empty list instead of throwing.
            if (seriesList?.Series == null || !seriesList.Series.Any())
            {
                this._logger.Error(string.Format("there is no series for type {0}", type.ToString()));
                return new List<Series>();
            }
            // Offset acts as the page size: start 20 with offset 10 asks for the 21st to 30th ids.
            return this._seriesProvider.GetSeriesListByIds(seriesList.Series.Skip(start).Take(offset).ToList()).Select(a =>
            {
                a.Photo = !Utility.IsNullOrEmpty(a.Photo) ? a.Photo : ImagesResources.MoviePosterEmpty;
                // Results are re-sorted by each id's position in the classification list, so the
                // order in which the provider returns them does not matter.
                return a;
            }).OrderBy(d => seriesList.Series.IndexOf(d.Id)).ToList();
        }
    }
}
