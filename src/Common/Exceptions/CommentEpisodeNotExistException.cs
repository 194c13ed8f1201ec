/*
 * Signals a missing episode comment, with all four ids placed in the message.
 */
using System;

namespace Common.Exceptions
{
    public class CommentEpisodeNotExistException : Exception
    {
        public CommentEpisodeNotExistException()
        {

        }
        /// <summary>
        /// The message order is the reverse of the parameters: comment, episode, season, series.
        /// </summary>
        public CommentEpisodeNotExistException(string seriesId, string seasonId, string episodeId, string commentId)
            : base(string.Format("comment with id {0} of episode {1} for Season {2} for series {3} doesn't exist", commentId, episodeId, seasonId, seriesId))
        {

        }
    }
}
