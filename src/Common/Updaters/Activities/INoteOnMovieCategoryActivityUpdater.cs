/*
 * Movie category-note updater: Add returns a string, and Remove needs only the category note Guid.
 */
using System;
using Common.Notes;

namespace Common.Updaters.Activities
{
    public interface INoteOnMovieCategoryActivityUpdater
    {
        String Add(string movieId, Guid categoryNoteId, String catategoryNoterId);

        void Remove(Guid categoryNoteId);
    }
    
}
