/*
 * Declares a boolean validity check on a user, plus a message string.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Note.Builders
{
    public interface IItemLikedEntitiesChecker
    {
        string GetMessage();
        bool IsValid(UserConversations user);
    }
}
