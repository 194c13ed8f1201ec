/*
 * Season-level counterpart of the episode variant: Add takes the same identifiers without an
 * episode id and inherits ICommentActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ICommentOnCritricSeasonActivityUpdater : ICommentActivityUpdater
    {
        void Add(string filmId, string userCritic, Guid criticId, Guid commentId, string commenttatorId, String seasonId);
    }
}
