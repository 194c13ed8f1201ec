/*
 * Like on an episode role note; the inherited Remove identifies the like by note Guid, liker and
 * ElementNoterType.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ILikeOnEpisodeRoleNoteActivityUpdater : ILikeOnItemNoteActivityUpdater
    {
        void Add(String seriesId, string seasonId, string episodeId, Guid roleNoteId, String likerId, String roleNoterId);
    }
}
