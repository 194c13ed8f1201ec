/*
 * Adds comment activity on a movie role note; removal by comment Guid is inherited.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnMovieRoleNoteUpdater:ICommentActivityUpdater
    {
         void Add(Guid commentId, string movieId, Guid roleNoteId, string commentatorId, string roleNoterId );
    }
}
