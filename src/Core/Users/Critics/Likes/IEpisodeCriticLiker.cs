/*
 * Declares a liker's like on an episode critic, driven by the toLike flag.
 */
using System;

namespace Common.Core.Users.Critics.Likes
{
    public interface IEpisodeCriticLiker
    {
        void Like(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId, string episodeId, bool toLike);
    }
}
