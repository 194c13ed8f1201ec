/*
 * Declares the season-level version of critic comment handling; every method takes a season id
 * next to the film or entity id.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Users.Critics.Comments
{
    public interface ISeasonCriticCommentHandler
    {
        /// <summary>
        /// Only AddComment takes the ownerCritic id; the other methods identify the critic by
        /// criticId alone.
        /// </summary>
        LocalComment AddComment(string ownerCritic, string filmId, string seasonId, Guid criticId, string commentator, string comment);
        void Remove(Guid id, string filmId, string seasonId, Guid criticId);
        LocalComment AddCommentToComment(string filmId, string seasonId, Guid criticId, Guid commentParentId, string commentator, string comment);
        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId, Guid criticId);
        void LikeComment(string liker, string filmId, string seasonId, Guid criticId, Guid commentId, bool tolike);
    }
}
