/*
 * Base contract for the like-on-critic updaters: Remove needs only the critic id and the liker.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ILikeOnCriticEntityActivityUpdater
    {
        void Remove(Guid criticId, String likerId);
    }
}
