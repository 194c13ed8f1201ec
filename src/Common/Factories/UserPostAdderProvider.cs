/*
 * Finds or adds the user's UserPostLiked record for a post, matched by post id, and creates the
 * InterestedUserPosts collection on first use. The record stores only the post id, not the post
 * itself.
 */
using System;
using System.Linq;
using Common.Core.Users.UserPosts.Models;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public class UserPostAdderProvider : IUserPostAdderProvider
    {
        public UserPostLiked GetUserPostLiked(UserConversations user, UserPost userPost)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));

            if (userPost == null) throw new ArgumentNullException(nameof(userPost));

            if (user.InterestedUserPosts == null)
                user.InterestedUserPosts = new UserPostLikedEntities();

            var userPostLiked = user.InterestedUserPosts.Elements.FirstOrDefault(a => a.UserPostId == userPost.Id);
            if (userPostLiked == null)
            {
                // The record is only added to the in-memory user; nothing here saves it.
                userPostLiked = new UserPostLiked { Id = Guid.NewGuid(), UserPostId = userPost.Id };
                user.InterestedUserPosts.Elements.Add(userPostLiked);
            }
            return userPostLiked;
        }
    }
}
