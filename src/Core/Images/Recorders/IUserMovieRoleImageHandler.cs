/*
 * Declares uploading a user's movie role note image, returning a Photo, and deleting it by URL.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserMovieRoleImageHandler
    {
        Photo Upload(string userId, string movieId, Guid roleNote, string imageUriData);
        void Delete(string userId, string movieId, Guid roleNote, string imageUrl);
    }
}
