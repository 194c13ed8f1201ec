/*
 * Contract that takes a UserConversations and returns a UserConversations.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Reducers
{
    public interface IUserDataReducer
    {
        UserConversations GetUser(UserConversations user);
    }
}
