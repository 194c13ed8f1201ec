/*
 * Declares finding a user's critic on a season by film, season and critic ids.
 */
using System;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public interface IUserSeasonCriticFinder
    {
        ElementBaseLiked Find(UserConversations user, string filmId, string seasonId, Guid criticId);
    }
}
