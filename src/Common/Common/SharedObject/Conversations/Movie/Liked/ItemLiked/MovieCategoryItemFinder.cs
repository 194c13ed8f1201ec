/*
 * Locates one local critic entry of a movie in a user's conversations, matching the movie by Id
 * and the entry by Guid.
 */
using Evrifen.Service.Utilities;
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class MovieCategoryItemFinder : IMovieCategoryItemFinder
    {
        public ElementBaseLiked Find(UserConversations user, string movieId, Guid elementId)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            if (Utility.IsNullOrEmpty(movieId))
                throw new ArgumentNullException(nameof(movieId));

            if (elementId.Equals(Guid.Empty))
                throw new ArgumentNullException(nameof(elementId));

            // The null-conditional steps make a missing collection, an unmatched movie or an
            // unmatched entry yield null rather than throw.
            var myMovie = user.Movies?.Elements?.FirstOrDefault(a => a.Movie?.Id == movieId);
            return myMovie?.LocalCritics?.Elements?.FirstOrDefault(a => a.Id == elementId);
        }
    }
}
