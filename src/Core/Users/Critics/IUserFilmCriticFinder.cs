/*
 * Declares finding a user's critic on a film by critic id.
 */
using System;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public interface IUserFilmCriticFinder
    {
        ElementBaseLiked Find(UserConversations user, string filmId, Guid criticId);
    }
}
