/*
 * Selects the photos of an item whose person list contains the given actor id, and returns an
 * empty list when the item has no photos at all.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Builders
{
    public class EpisodeRolePhotosProvider : IItemRolePhotosProvider
    {
        #region Public Methods and Operators

        public List<Photo> GetPhotos(IEntityPersonPhotos item, string actorId)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            var photos = item.Photos;
            // An actorId of null is compared with == like any other value, so it matches only a
            // photo whose Persons holds a null entry.
            return photos?.Where(a => a.Persons.Any(b => b == actorId)).Cast<Photo>().ToList() ?? new List<Photo>();
        }

        #endregion
    }
}
