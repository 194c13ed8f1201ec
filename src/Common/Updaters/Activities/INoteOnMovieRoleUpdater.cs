/*
 * Movie role-note updater: a string-returning Add and a Remove by role note Guid.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface INoteOnMovieRoleUpdater
    {
        String Add(string movieId, Guid roleNoteId, String roleNoterId);

        void Remove(Guid roleNoteId);
    }
    
}
