/*
 * Episode-level comment handler: every method locates the episode by entity, season and episode
 * ids. It then acts on top-level comments, on replies under a parent comment Guid, or on likes for
 * a comment Guid.
 */
namespace Common.Updaters._Series.Seasons.Episodes
{
    using SharedObject;
    using System;

    public interface IEpisodeCommentHandler
    {
        /// <summary>
        /// Unlike IEntityCommentHandler.AddComment, this version takes a commentator explicitly,
        /// placed after the episode path.
        /// </summary>
        LocalComment AddComment(string entityId,
                                String seasonId,
                                String episodeId,
                                String commentator, 
                                string comment);

        void Remove(Guid id, 
                    string entityId, 
                    String seasonId, 
                    String episodeId);

        
        LocalComment AddCommentToComment(string entityId,
                                         String seasonId,
                                         String episodeId,
                                         Guid commentParentId, 
                                         string commentator,  
                                         string comment);

        /// <summary>
        /// As in IEntityCommentHandler, the comment id precedes its parent id; the three
        /// episode-path ids follow.
        /// </summary>
        void RemoveCommentFromComment(Guid commentId, 
                                      Guid commentParentId, 
                                      String entityId,
                                      String seasonId,
                                      String episodeId);

        /// <summary>
        /// The first path id is named seriesId here, while the other methods call it entityId, and
        /// the liker identifier comes before the path.
        /// </summary>
        void LikeComment(String identifier, String seriesId, String seasonId, String episodeId, Guid commentId, bool tolike);
    }
}
