/*
 * Contract for actor role notes on an episode and the comments on them; members locate the episode
 * by series, season and episode ids, then the actor and a note Guid, which only Note accepts as
 * nullable. Note returns an ElementBaseLiked, and Comment and CommentToComment return a
 * LocalComment.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core._Series.Episodes.Notes
{
    public interface IEpisodeRoleHandler
    {
        /// <summary>
        /// Note takes actorLink where the other members take actorId, and a double degree beside a
        /// pattern string.
        /// </summary>
        ElementBaseLiked Note(string noter, string seriesId, string seasonId, string episodeId, string actorLink, Guid? noteElementId, double degree, string pattern);

        void AddDescription(string noter, string seriesId, string seasonId, string episodeId, string actorLink, Guid noteElementId, string commentDescription);

        void Like(string ownerNote, string seriesId, string seasonId, string epsiodeId, string actorId, Guid noteElementId, string liker, bool toLike);

        LocalComment Comment(string ownerNote, string seriesId, string seasonId, string epsiodeId, string actorId, Guid noteElementId, string commentator,
            string comment);

        void RemoveComment(string seriesId, string seasonId, string epsiodeId, string actorId, Guid noteElementId, Guid commentId);

        LocalComment CommentToComment(string ownerNote, string seriesId, string seasonId, string epsiodeId, string actorId, Guid noteElementId, Guid parentCommentId, string commentator, string comment);

        void RemoveCommentFromComment(string ownerNote, string seriesId, string seasonId, string epsiodeId, string actorId, Guid noteElementId, Guid parentCommentId, Guid commentId);

        /// <summary>
        /// LikeComment takes no actor argument and calls its note Guid criticId.
        /// </summary>
        void LikeComment(string seriesId, string seasonId, string episodeId, Guid criticId, Guid commentId, string liker, bool tolike);
    }
}
