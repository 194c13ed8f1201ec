/*
 * Declares uploading a user profile image from URI data and deleting one by URL.
 */
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserProfileImageHandler
    {
        Photo Upload(string userId, string imageUriData);
        void Delete(string userId, string imageUrl);
    }
}
