/*
 * Gives the base preference builder the user's liked movie categories, first attaching an empty
 * set when there is none so that additions stay on the user.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Preferences.Categories
{
    public class UserCategeoryPreferenceBuilder : UserPreferenceBuilder
    {
        protected override ElementLikedEntities GetElementsLiked(UserConversations user)
        {
            if (user.CategoriesLikedForMovies == null)
            {
                user.CategoriesLikedForMovies = new ElementLikedEntities();
            }
            return user.CategoriesLikedForMovies;
        }
    }
}
