/*
 * Declares comment handling on an episode critic: adding top-level comments and replies, removing
 * either kind, and liking a comment through the tolike flag.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Users.Critics.Comments
{
    public interface IEpisodeCriticCommentHandler
    {
        LocalComment AddComment(string ownerCritic, string filmId, string seasonId, string episodeId, Guid criticId, string commentator, string comment);
        void Remove(Guid id, string filmId, string seasonId, string episode, Guid criticId);
        LocalComment AddCommentToComment(string filmId, string seasonId, string episodeId, Guid criticId, Guid commentParentId, string commentator, string comment);
        /// <summary>
        /// Removing a reply needs both the comment id and its parent comment id.
        /// </summary>
        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId, string episodeId, Guid criticId);
        void LikeComment(string liker, string filmId, string seasonId, string episodeId, Guid criticId, Guid commentId, bool tolike);
    }
}
