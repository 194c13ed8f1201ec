/*
 * Reaction on a movie comment: Add takes the reaction, movie and parent comment ids plus the
 * parent commentator and reacting user; Remove uses the reaction id.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IReactionOnCommentMovieUpdater
    {        
        void Add(System.Guid reactionId, 
                 string movieId, 
                 System.Guid parentCommentId, 
                 String parentCommentatorUser,
                 string reactionUserId);

        void Remove(Guid reactionId);
    }
}
