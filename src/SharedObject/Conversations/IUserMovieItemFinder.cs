/*
 * Finds a user's FilmItemLiked on a movie by element Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IUserMovieItemFinder
    {
        FilmItemLiked Find(UserConversations user, string movieId, Guid elementId);
    }
}
