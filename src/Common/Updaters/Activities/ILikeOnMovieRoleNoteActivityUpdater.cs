/*
 * Movie role-note like: Add takes the movie id, role note id, liker and noter.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ILikeOnMovieRoleNoteActivityUpdater : ILikeOnItemNoteActivityUpdater
    {
        void Add(String movieId, Guid roleNoteId, String likerId, String roleNoterId);
    }
}
