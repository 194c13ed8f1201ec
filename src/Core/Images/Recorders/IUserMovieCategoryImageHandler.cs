/*
 * Declares uploading a user's movie category note image, returning a Photo, and deleting it by
 * URL.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserMovieCategoryImageHandler
    {
        Photo Upload(string userId, string movieId, Guid categoryNoteId, string imageUriData);
        void Delete(string userId, string movieId, Guid categoryNoteId, string imageUrl);
    }
}
