/*
 * Adds like activity on a movie category note, extending ILikeOnItemNoteActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ILikeOnCategoryNoteActivityUpdater:ILikeOnItemNoteActivityUpdater
    {
        void Add(string movieId, Guid categoryNoteId, string likerId, string catategoryNoterId);
    }
}
