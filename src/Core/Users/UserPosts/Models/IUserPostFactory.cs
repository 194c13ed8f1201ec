/*
 * Declares creating a UserPost from a user id, a title and a description.
 */
namespace Common.Core.Users.UserPosts.Models
{
    public interface IUserPostFactory
    {
        UserPost Create(string userId, string title, string description);
    }
}
