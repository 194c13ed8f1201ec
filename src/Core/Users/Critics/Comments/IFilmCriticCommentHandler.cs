/*
 * Declares the film-level version of critic comment handling: adding comments and replies,
 * removing them, and liking comments through a tolike flag.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Users.Critics.Comments
{
    public interface IFilmCriticCommentHandler
    {
        LocalComment AddComment(string ownerCritic, string filmId, Guid criticId, string commentator, string comment);
        void Remove(Guid id, string filmId, Guid criticId);
        /// <summary>
        /// A reply goes under an existing comment, which commentParentId identifies.
        /// </summary>
        LocalComment AddCommentToComment(string filmId, Guid criticId, Guid commentParentId, string commentator, string comment);
        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, Guid criticId);
        void LikeComment(string liker, string filmId, Guid criticId, Guid commentId, bool tolike);
    }
}
