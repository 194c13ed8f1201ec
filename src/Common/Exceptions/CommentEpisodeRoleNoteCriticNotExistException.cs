/*
 * Signals a missing comment on an episode role note, naming five ids in its message.
 */
using System;

namespace Common.Exceptions
{
    public class CommentEpisodeRoleNoteCriticNotExistException : Exception
    {
        public CommentEpisodeRoleNoteCriticNotExistException()
        {

        }
        /// <summary>
        /// The message reads comment, note, episode, season, series, which differs from the
        /// parameter order.
        /// </summary>
        public CommentEpisodeRoleNoteCriticNotExistException(string noteId, string seriesId, string seasonId, string episodeId, string commentId)
            : base(string.Format("comment with id {0} of role note {1} of episode {2} for Season {3} for series {4} doesn't exist", commentId, noteId, episodeId, seasonId, seriesId))
        {

        }
    }
}
