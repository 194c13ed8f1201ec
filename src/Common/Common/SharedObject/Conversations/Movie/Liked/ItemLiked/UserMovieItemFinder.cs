/*
 * Looks up a liked film entry by movie Id and entry Guid, returning null when the movie is not
 * liked or the entry is absent.
 */
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class UserMovieItemFinder : IUserMovieItemFinder
    {
        public FilmItemLiked Find(UserConversations user, string movieId, Guid elementId)
        {
            var movieItem = user.Movies.Elements.FirstOrDefault(a => a.Movie.Id == movieId);
            return movieItem == null ? null : movieItem.LocalCritics.Elements.FirstOrDefault(a => a.Id == elementId);
        }
    }
}
