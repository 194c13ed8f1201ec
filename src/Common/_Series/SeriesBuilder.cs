/*
 * Loads a series by id and rebuilds its awards: nameless ones are dropped, each is wrapped with an
 * image looked up by name, duplicates by name are removed, and the rest are ordered by descending
 * pertinence with their names trimmed.
 */
using MoreLinq;
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Note;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Resources;
using Common.SharedObject.Award;
using Common.SharedObject.ESeries;
using Unity;
using Unity.Resolution;
using Utility = Evrifen.Service.Utilities.Utility;

namespace Common.Core._Series
{
    public class SeriesBuilder : ISeriesBuilder
    {
        private readonly ISeriesProvider _seriesProvider;
        private readonly ICollectionLoader _collectionLoader;

        public SeriesBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            this._seriesProvider = container.Resolve<ISeriesProvider>();
            // The award loader is resolved under the Award name, with its pathFile argument
            // overridden by the awards resource.
            this._collectionLoader = container.Resolve<ICollectionLoader>(CollectionLoaderType.Award.ToString(),
                new ParameterOverride("pathFile", FilesResources.Awards));
        }

        public Series Build(string seriesId)
        {
            // A null or empty id throws before any lookup, and an unknown id throws
            // SeriesNotExistException.
            if (Utility.IsNullOrEmpty(seriesId))
            {
                throw new ArgumentNullException("seriesId");
            }
            var series = this._seriesProvider.GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }
            var awardsData = series.Awards.Where(a => !Utility.IsNullOrEmpty(a.Name)).Select(awardForFilm => new AwardForFilmWithImage(awardForFilm) { Image = this._collectionLoader.GetImage(awardForFilm.Name) }).Cast<AwardForFilm>().ToList();
            // DistinctBy keeps the first award per name and runs before trimming, so names
            // differing only by surrounding spaces stay separate entries.
            series.Awards = awardsData.DistinctBy(a => a.Name).OrderByDescending(a => a.GetPertinence()).Select(a =>
            {
                a.Name = a.Name.Trim();
                return a;
            }).ToList();
            return series;
        }
    }
}
