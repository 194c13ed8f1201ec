/*
 * Declares adding an invitation from a user to an identifier, and updating that identifier's
 * invited progress type.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;

namespace Common.Core.Users.Invitations
{
    public interface IUserInvitationsManager
    {
        void AddNewInvitation(UserConversations user, string userIdentifier);
        void UpdateUserInvitedStatus(UserConversations user, string userIdentifier, UserInvitedProgressType type);
    }
}
