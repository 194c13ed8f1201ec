/*
 * Gives the base preference builder the user's liked movie tags, first attaching an empty set when
 * there is none so that additions stay on the user.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Preferences.Tags
{
    public class UserTagPreferenceBuilder : UserPreferenceBuilder
    {
        protected override ElementLikedEntities GetElementsLiked(UserConversations user)
        {
            if (user.TagsLikedForMovies == null)
            {
                user.TagsLikedForMovies = new ElementLikedEntities();
            }
            return user.TagsLikedForMovies;
        }
    }
}
