/*
 * Reaction on a comment under a category note: Add takes the reaction, movie, parent comment and
 * category note ids plus three user ids; Remove needs only the reaction id.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IReactionOnCommentCategoryUpdater
    {
        void Add(System.Guid reactionId,
                 string movieId,
                 System.Guid commentParentId,
                 System.Guid categoryNoteId,
                 string reactionUserId,                                 
                 String commentatorParentId, 
                 String categoryNoterId);

        void Remove(Guid reactionId);
    }
    
}
