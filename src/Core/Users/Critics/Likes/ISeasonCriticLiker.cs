/*
 * Declares a liker's like on a season critic, driven by toLike.
 */
using System;

namespace Common.Core.Users.Critics.Likes
{
    public interface ISeasonCriticLiker
    {
        void Like(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId, bool toLike);
    }
}
