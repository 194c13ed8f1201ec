/*
 * Members shared by IMovieActorNoter and IMovieCategoryNoter, each addressing a note by entity id
 * and element Guid to describe it, like it, comment on it, reply, or remove comments.
 */
using System;
using Common.SharedObject;

namespace Common.Notes
{
    public interface IMovieElementNoter
    {
        void AddDescriptionToNote(string identifier, string entityId, Guid elementId, string description);

        void LikeNote(string entityId, Guid elementId, string liker, bool toLike);

        LocalComment AddCommentToNote(string entityId, Guid elementId, string commentator, string comment);

        void RemoveCommentFromNote(string entityId, Guid elementId, Guid commentId);

        void LikeComment(string entityId, Guid elementId, Guid commentId, string liker, bool tolike);

        LocalComment AddCommentToComment(string entityId, Guid elementId, Guid commentId, string commentator, string comment);

        /// <summary>
        /// Reply removal takes the parent Guid before the reply's own commentId.
        /// </summary>
        void RemoveCommentFromComment(string entityId, Guid elementId, Guid commentParentId, Guid commentId);
    }
}
