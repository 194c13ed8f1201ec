/*
 * Finds a user's ElementBaseLiked on a movie by element Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IMovieCategoryItemFinder
    {
        ElementBaseLiked Find(UserConversations user,string movieId,Guid elementId);
    }
}
