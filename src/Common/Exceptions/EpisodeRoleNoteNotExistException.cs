/*
 * Signals a missing role note on an episode, naming the note, episode, season and series ids.
 */
using System;

namespace Common.Exceptions
{
    public class EpisodeRoleNoteNotExistException : Exception
    {
        public EpisodeRoleNoteNotExistException()
        {

        }
        /// <summary>
        /// After noteId, the message lists the remaining three parameters in reverse order.
        /// </summary>
        public EpisodeRoleNoteNotExistException(string noteId, string seriesId, string seasonId, string episodeId)
            : base(string.Format("role note with id {0} of episode {1} for Season {2} for series {3} doesn't exist", noteId, episodeId, seasonId, seriesId))
        {

        }
    }
}
