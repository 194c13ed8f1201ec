/*
 * Creates a new photo whose id is a fresh MongoDB ObjectId as text and whose date is the current
 * local time.
 */
using System;
using MongoDB.Bson;

namespace Common.SharedObject
{
    public class PhotoFactory : IPhotoFactory
    {
        public Photo CreatePhoto()
        {
            return new Photo
            {
                Id = ObjectId.GenerateNewId().ToString(),
                Date = DateTime.Now
            };
        }
    }
}
