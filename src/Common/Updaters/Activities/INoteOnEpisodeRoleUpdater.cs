/*
 * Same Add shape as INoteOnEpisodeRoleActivityUpdater, plus a Remove keyed only by the role note
 * Guid.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface INoteOnEpisodeRoleUpdater
    {
        string Add(string seriesId, string seasonId, string epsiodeId, Guid roleNoteId, string roleNoterId);

        void Remove(Guid roleNoteId);
    }
    
}
