/*
 * Returns up to count photos from a photo-with-persons collection in random order, or an empty
 * list for a null collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;
using Common.SharedObject;

namespace Common.Core.Activities
{
    public class PhotosRandomProvider : IPhotosRandomProvider
    {
        public List<Photo> GetPhotos(ICollection<PhotoWithPersons> list, int count)
        {
            if (list == null)
            {
                return new List<Photo>();
            }
            // Sorting on a fresh Guid per element shuffles the list. Take returns fewer items when
            // count exceeds the size, and none when count is zero or negative.
            return list.OrderBy(x => Guid.NewGuid()).Take(count).Cast<Photo>().ToList();
        }
    }
}
