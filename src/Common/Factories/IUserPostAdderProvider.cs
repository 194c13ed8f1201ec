/*
 * GetUserPostLiked returns a UserPostLiked for a given UserConversations user and UserPost.
 */
using Common.Core.Users.UserPosts.Models;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IUserPostAdderProvider
    {
        UserPostLiked GetUserPostLiked(UserConversations user, UserPost userPost);
    }
}
