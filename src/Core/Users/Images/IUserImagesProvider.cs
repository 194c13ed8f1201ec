/*
 * Declares a paged list of a user's photos, selected by start and offset.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.Users.Images
{
    public interface IUserImagesProvider
    {
        List<Photo> GetPhotos(string userId, int start, int offset);
    }
}
