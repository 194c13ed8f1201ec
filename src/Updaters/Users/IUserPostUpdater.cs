/*
 * Single Update method taking a UserPost.
 */
using Common.Core.Users.UserPosts.Models;

namespace Common.Updaters.Users
{
    public interface IUserPostUpdater
    {
        void Update(UserPost user);
    }
}
