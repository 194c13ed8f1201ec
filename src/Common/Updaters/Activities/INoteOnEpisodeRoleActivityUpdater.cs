/*
 * Add takes the episode path, role note id and noter, and returns a string.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface INoteOnEpisodeRoleActivityUpdater
    {
        String Add(string seriesId, string seasonId, string episodeId, Guid roleNoteId, String roleNoterId);
    }
}
