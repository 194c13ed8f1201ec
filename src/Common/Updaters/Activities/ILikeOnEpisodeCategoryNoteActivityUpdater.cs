/*
 * Like on an episode category note: Add takes the episode path, category id, liker and noter;
 * Remove is inherited and takes an ElementNoterType.
 */
using System;
using Common.Notes;

namespace Common.Updaters.Activities
{
    public interface ILikeOnEpisodeCategoryNoteActivityUpdater : ILikeOnItemNoteActivityUpdater
    {
        void Add(string seriesId, string seasonId, string episodeId, Guid categoryId, string likerId, string categoryNoterId);
    }
}
