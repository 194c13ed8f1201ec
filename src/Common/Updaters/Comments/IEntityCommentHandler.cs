/*
 * Comment handler for an entity: top-level comments are added and removed by entity id, replies
 * are addressed under a parent comment Guid, and likes target a comment Guid with a Boolean
 * tolike.
 */
namespace Common.Updaters.Comments
{
    using SharedObject;
    using System;

    public interface IEntityCommentHandler
    {
        LocalComment AddComment(string identifier, string entityId, string comment);

        void Remove(Guid id, string entityId);

        LocalComment AddCommentToComment(string entityId, Guid commentParentId, string commentator, string comment);

        /// <summary>
        /// The comment's own id comes before its parent's id, with the entity id last.
        /// </summary>
        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, String entityId);

        void LikeComment(String identifier, string entityId, Guid commentId, Boolean tolike);
    }
}
