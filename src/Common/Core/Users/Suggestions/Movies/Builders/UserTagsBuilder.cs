/*
 * Returns the movie's tags that match one of the user's liked tag names, compared
 * case-insensitively under the current culture. The movie's own tag order and spelling are kept,
 * and a user with no liked tags gets an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    /// <summary>
    /// The tags of the movie that the user likes
    /// </summary>
    public class UserTagsBuilder : IUserTagsBuilder
    {
        public List<string> GetUserTags(UserConversations user, Cinema movie)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (movie == null)
            {
                throw new ArgumentNullException(nameof(movie));
            }

            var tagsLiked = (user.TagsLikedForMovies?.Elements ?? new List<ElementLiked>()).Select(a => a.Name).ToList();
            return movie.GetTags()
                .Where(tag => tagsLiked.Any(a => string.Equals(a, tag, StringComparison.CurrentCultureIgnoreCase)))
                .ToList();
        }
    }
}
