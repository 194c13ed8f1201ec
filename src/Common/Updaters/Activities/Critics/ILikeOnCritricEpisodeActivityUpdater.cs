/*
 * Episode-level like-on-critic Add; Remove is inherited from ILikeOnCriticEntityActivityUpdater
 * and keyed by critic id and liker.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ILikeOnCritricEpisodeActivityUpdater : ILikeOnCriticEntityActivityUpdater
    {
        void Add(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId, String episodeId);
    }
}
