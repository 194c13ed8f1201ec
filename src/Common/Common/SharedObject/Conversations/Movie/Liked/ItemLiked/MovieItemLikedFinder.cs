/*
 * Finds a local critic entry within the captured user's liked movies, matching the movie by its
 * link rather than its Id.
 */
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class MovieItemLikedFinder : ItemLikedFinder
    {
        public MovieItemLikedFinder(string identifier) : base(identifier)
        {
        }
        public MovieItemLikedFinder(UserConversations user)
            : base(user)
        {
        }
        public override ElementBaseLiked Find(string movieUrl, Guid elementId)
        {
            // Unlike the Id-based finders, Movies, Elements and LocalCritics are dereferenced
            // directly, so they are expected to be set.
            var movieItem = User.Movies.Elements.FirstOrDefault(a => a.GetLink() == movieUrl);
            return movieItem == null ? null : movieItem.LocalCritics.Elements.FirstOrDefault(a => a.Id == elementId);
        }
    }
}
