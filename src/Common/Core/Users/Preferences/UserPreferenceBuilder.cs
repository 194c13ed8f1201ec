/*
 * Subclasses choose which liked list on the user is edited. Build checks its input, makes sure the
 * list exists, then inserts one entry or updates the one already there. Only the in-memory user is
 * changed, and saving is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;

namespace Common.Core.Users.Preferences
{
    /// <summary>
    /// Adds an element (category or tag) to the elements liked by the user, or changes the degree of his liking
    /// </summary>
    public abstract class UserPreferenceBuilder : IUserPreferenceBuilder
    {
        public void Build(UserConversations user, string categoryLabel, int degree)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (categoryLabel.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(categoryLabel));
            }

            var entities = GetElementsLiked(user);
            if (entities.Elements == null)
            {
                entities.Elements = new List<ElementLiked>();
            }

            var label = categoryLabel.Trim();
            // The trimmed label is matched case-insensitively under the current culture, so "
            // Drama " updates an existing "drama" entry instead of adding a second one, and the
            // stored name keeps its first spelling.
            var element = entities.Elements.FirstOrDefault(a => string.Equals(a.Name, label, StringComparison.CurrentCultureIgnoreCase));
            if (element == null)
            {
                entities.Elements.Add(new ElementLiked { Name = label, Degree = degree });
            }
            else
            {
                element.Degree = degree;
            }
        }

        protected abstract ElementLikedEntities GetElementsLiked(UserConversations user);
    }
}
