/*
 * Adds comment activity on an episode; removal is inherited from ICommentActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnEpisodeActivityUpdater:ICommentActivityUpdater
    {
        void Add(Guid commentId, string seriesId, string seasonId, string episodeId, string commentatorId);
    }
}
