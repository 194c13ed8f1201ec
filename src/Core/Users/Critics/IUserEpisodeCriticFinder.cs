/*
 * Declares finding a user's critic on an episode by film, season, episode and critic ids.
 */
using System;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public interface IUserEpisodeCriticFinder
    {
        ElementBaseLiked Find(UserConversations user, string filmId, string seasonId, string episodeId, Guid criticId);
    }
}
