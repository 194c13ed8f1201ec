/*
 * Adds comment activity on an episode category note; removal by comment Guid is inherited.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnEpisodeCategoryNoteUpdater: ICommentActivityUpdater
    {
        void Add(Guid commentId,string seriesId,string seasonId,string episodeId,Guid categoryNoteId,string commentatorId,string categoryNoterId);
    }
}
