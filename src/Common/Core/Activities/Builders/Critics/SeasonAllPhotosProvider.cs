/*
 * Collects every photo of a season, both its own and those of all its episodes, into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Builders.Critics
{
    public class SeasonAllPhotosProvider : ISeasonAllPhotosProvider
    {
        #region Public Methods and Operators

        public List<PhotoWithPersons> GetPhotos(Season season)
        {
            if (season == null)
            {
                throw new ArgumentNullException(nameof(season));
            }
            var episodesPhotos = season.Episodes?.Where(a => a.Photos != null).SelectMany(a => a.Photos) ?? new List<PhotoWithPersons>();
            // Union keeps the season photos first and drops repeats by the photo type's equality.
            // If the season has no photo list, only episode photos are returned; episodes with no
            // photos add nothing.
            return season.Photos?.Union(episodesPhotos).ToList() ?? episodesPhotos.ToList();
        }

        #endregion
    }
}
