/*
 * Film-level like-on-critic Add that takes a kind; Remove is inherited from
 * ILikeOnCriticEntityActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ILikeOnCritricFilmActivityUpdater : ILikeOnCriticEntityActivityUpdater
    {
        void Add(string ownerCritic, string filmId, Guid criticId, string liker, ICriticOnEnityType type);
    }
}
