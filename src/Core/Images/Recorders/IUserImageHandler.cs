/*
 * Declares uploading a user image from URI data and deleting one by URL.
 */
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserImageHandler
    {
        Photo Upload(string userId, string imageUriData);
        void Delete(string userId, string imageUrl);
    }
}
