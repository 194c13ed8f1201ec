/*
 * Declares a boolean check on one user.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Tags
{
    public interface IUserTagsValidator
    {
        bool Validate(UserConversations user);
    }
}
