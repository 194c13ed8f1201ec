/*
 * Reaction on a comment under a role note; Remove uses only the reaction id.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IReactionOnCommentRoleNoteUpdater
    {
        /// <summary>
        /// The last two strings are the noter and then the parent commentator, the reverse of their
        /// order in IReactionOnCommentCategoryUpdater.Add, so callers must not reuse that argument
        /// order.
        /// </summary>
        void Add(System.Guid reactionid, 
                 string movieId,
                 System.Guid commentParentId, 
                 System.Guid roleNoteId,
                 string reactionUserId,
                 String roleNoterId,
                 String commentatorParentId);

        void Remove(Guid reactionid);
    }

}
