/*
 * Actions on one note entity: description, like, comments, replies and comment likes. No method
 * takes an entity id, so the target entity has to come from the implementation itself.
 */
using System;
using Common.SharedObject;

 namespace Common.Updaters.Notes
{
    public interface IEntityNoteActionor
    {
        void AddDescription(string description);

        void Like(string liker, Boolean toLike);

        void AddComment(LocalComment localComment);

        void RemoveComment(Guid commentId);

        void LikeComment(Guid commentId, String liker, Boolean toLike);

        void AddCommentToComment(Guid commentId, LocalComment localComment);

        /// <summary>
        /// The parent id comes first here, the reverse of the order in
        /// IEntityCommentHandler.RemoveCommentFromComment.
        /// </summary>
        void RemoveCommentFromComment(Guid commentParentId, Guid commentId);
    }
}
