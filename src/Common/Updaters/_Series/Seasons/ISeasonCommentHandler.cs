/*
 * Season-level comment handler with the same five operations as the episode variant, minus the
 * episode id. As there, RemoveCommentFromComment puts the comment id before its parent, and
 * LikeComment names the first path id seriesId instead of entityId.
 */
namespace Common.Updaters._Series.Seasons
{
    using SharedObject;
    using System;

    public interface ISeasonCommentHandler
    {
        LocalComment AddComment(string entityId, string seasonId, String commentator, string comment);

        void Remove(Guid id, string entityId, String seasonId);

        LocalComment AddCommentToComment(string entityId, String seasonId, Guid commentParentId, string commentator, string comment);

        void RemoveCommentFromComment(Guid commentId, Guid commentParentId, String entityId, String seasonId);

        void LikeComment(String identifier, String seriesId, String seasonId, Guid commentId, bool tolike);
    }
}
