/*
 * Episode category-note updater: Add takes the episode path and note identifiers and returns a
 * string; Remove needs only the category note Guid.
 */
using System;
using Common.Notes;

namespace Common.Updaters.Activities
{
    public interface INoteOnEpisodeCategoryActivityUpdater
    {
        String Add(string seriesId, string seasonId, string episodeId, Guid categoryNoteId, String catategoryNoterId);

        void Remove(Guid categoryNoteId);
    }
}
