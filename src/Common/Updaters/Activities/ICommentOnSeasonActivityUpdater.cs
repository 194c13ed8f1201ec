/*
 * Adds comment activity on a season; removal by comment Guid is inherited.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnSeasonActivityUpdater: ICommentActivityUpdater
    {
        void Add(Guid commentId, string seriesId, string seasonId, string commentatorId);
    }
}
