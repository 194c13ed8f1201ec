/*
 * Season-level like-on-critic Add; the inherited Remove needs only the critic id and liker, with
 * no season id.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ILikeOnCritricSeasonActivityUpdater : ILikeOnCriticEntityActivityUpdater
    {
        void Add(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId);
    }
}
