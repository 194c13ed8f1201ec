/*
 * Finds a user's RoleLiked on a movie by element Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IMovieRoleItemFinder
    {
        RoleLiked Find(UserConversations user,string movieId,Guid elementId);
    }
}
