/*
 * Declares how user posts are handled: creating them and updating them as activities, liking
 * posts, commenting, replying to comments, removing either kind, and liking comments.
 */
using System;
using Common.Core.Activities.Models;
using Common.SharedObject;

namespace Common.Core.Users.UserPosts.Builders
{
    public interface IUserPostHandler
    {
        ActivityResponse Build(string userId, string title, string description);
        /// <summary>
        /// An update needs both the post id and an activity id.
        /// </summary>
        ActivityResponse UpdateByActivity(string userId, string postId, string title, string description, string activityId);
        void Like(string liker, string userPostId, bool toLike);
        LocalComment CommentUserPost(string userPostId, string commentator, string comment);
        void Remove(Guid id, string userPostId);
        LocalComment AddCommentToComment(string userPostId, Guid commentParentId, string commentator, string comment);
        /// <summary>
        /// Removing a reply takes the reply id and its parent comment id.
        /// </summary>
        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string userPostId);
        void LikeComment(string liker, string userPostId, Guid commentId, bool tolike);
    }
}
