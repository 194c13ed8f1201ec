/*
 * Adds comment activity on an episode role note; removal by comment Guid is inherited.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnEpisodeRoleNoteUpdater : ICommentActivityUpdater
    {
        void Add(Guid commentId, string seriesId, string seasonId, string episodeId, Guid roleNoteId, string commentatorId, string roleNoterId);
    }
}
