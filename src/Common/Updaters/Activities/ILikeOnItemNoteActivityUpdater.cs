/*
 * Base contract for the role-note and category-note like updaters; Remove takes the note's Guid,
 * the liker and an ElementNoterType.
 */
using System;
using Common.Notes;

namespace Common.Updaters.Activities
{
    public interface ILikeOnItemNoteActivityUpdater
    {
        void Remove(Guid roleNoteId, String likerId, ElementNoterType type);
    }
    
}
