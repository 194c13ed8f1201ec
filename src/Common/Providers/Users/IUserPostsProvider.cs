/*
 * Fetches one UserPost by id, or a list for a sequence of post ids.
 */
using System.Collections.Generic;
using Common.Core.Users.UserPosts.Models;

namespace Common.Providers.Users
{
    public interface IUserPostsProvider
    {
        UserPost GetUserPost(string postId);

        List<UserPost> GetUserPosts(IEnumerable<string> posts);
    }
}
