/*
 * Declares a liker's like on a film critic, driven by toLike.
 */
using System;

namespace Common.Core.Users.Critics.Likes
{
    public interface IFilmCriticLiker
    {
        void Like(string ownerCritic, string filmId, Guid criticId, string liker, bool toLike);
    }
}
