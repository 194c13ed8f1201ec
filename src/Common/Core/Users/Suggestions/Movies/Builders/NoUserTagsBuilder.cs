/*
 * Returns the movie's tags that match none of the given user tags, compared case-insensitively
 * under the current culture. A null user tag list counts as empty, so every tag of the movie is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    /// <summary>
    /// The tags of the movie that are not among the user's tags
    /// </summary>
    public class NoUserTagsBuilder : INoUserTagsBuilder
    {
        public List<string> GetUserTags(List<string> userTags, Cinema movie)
        {
            if (movie == null)
            {
                throw new ArgumentNullException(nameof(movie));
            }

            userTags = userTags ?? new List<string>();
            return movie.GetTags()
                .Where(tag => !userTags.Any(a => string.Equals(a, tag, StringComparison.CurrentCultureIgnoreCase)))
                .ToList();
        }
    }
}
