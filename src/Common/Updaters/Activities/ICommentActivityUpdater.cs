/*
 * Removes the activity linked to a comment Guid. It is the base for comment updaters that declare
 * their own Add.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentActivityUpdater
    {
         void Remove(Guid commentId);
    }
}
