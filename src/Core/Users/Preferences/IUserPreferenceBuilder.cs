/*
 * Declares applying a category label and a degree to a user.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Preferences
{
    public interface IUserPreferenceBuilder
    {
        void Build(UserConversations user, string categoryLabel, int degree);
    }
}
