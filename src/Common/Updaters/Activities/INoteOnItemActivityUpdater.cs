/*
 * Contract with a single Remove taking a note Guid.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface INoteOnItemActivityUpdater
    {
        void Remove(Guid noteId);
    }
}
