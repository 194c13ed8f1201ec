/*
 * Collects every photo of a series: its own photos, plus each season's photos and those of its
 * episodes, obtained through the season provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Core.Activities.Builders.Critics
{
    public class SeriesAllPhotosProvider : ISeriesAllPhotosProvider
    {
        private readonly IUnityContainer _container;

        public SeriesAllPhotosProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #region Public Methods and Operators

        public List<PhotoWithPersons> GetPhotos(Series series)
        {
            if (series == null)
            {
                throw new ArgumentNullException(nameof(series));
            }
            var seasonProvider = _container.Resolve<ISeasonAllPhotosProvider>();
            // A null entry in Seasons reaches the season provider, which throws
            // ArgumentNullException for it.
            var seasonsPhotos = series.Seasons?.SelectMany(a => seasonProvider.GetPhotos(a)) ?? new List<PhotoWithPersons>();
            // Union keeps the series photos first and removes repeats across the levels.
            return series.Photos?.Union(seasonsPhotos).ToList() ?? seasonsPhotos.ToList();
        }

        #endregion
    }
}
