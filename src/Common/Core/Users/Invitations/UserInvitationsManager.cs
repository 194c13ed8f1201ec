/*
 * Records and updates the invitations a user has sent to an email address or a phone number, kept
 * in the user's contact list. Both public methods normalise the identifier and make sure the list
 * exists on the user object. They then change the list in memory and pass the whole user to the
 * user updater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Invitations
{
    public class UserInvitationsManager : IUserInvitationsManager
    {
        private readonly IUnityContainer _container;

        public UserInvitationsManager()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public void AddNewInvitation(UserConversations user, string userIdentifier)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            var identifier = GetIdentifier(userIdentifier);
            var invitations = GetInvitations(user);

            // An invitation that already exists for the same identifier, ignoring case, makes this
            // a no-op, and the updater is not called.
            if (invitations.Any(a => IsInvitationOf(a, identifier)))
                return;

            // Date and UpdatedDate share one local timestamp.
            var date = DateTime.Now;
            invitations.Add(new UserInvited
            {
                Identifier = identifier,
                Progress = UserInvitedProgressType.Invited,
                Date = date,
                UpdatedDate = date
            });

            _container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        public void UpdateUserInvitedStatus(UserConversations user, string userIdentifier, UserInvitedProgressType type)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            var identifier = GetIdentifier(userIdentifier);
            var invitations = GetInvitations(user);
            var date = DateTime.Now;

            var invitation = invitations.FirstOrDefault(a => IsInvitationOf(a, identifier));
            // Updating an identifier that was never invited creates its entry here. Its progress
            // is then set just below, like any existing entry.
            if (invitation == null)
            {
                invitation = new UserInvited { Identifier = identifier, Date = date };
                invitations.Add(invitation);
            }

            invitation.Progress = type;
            invitation.UpdatedDate = date;

            _container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        /// <summary>
        /// Trims the identifier and accepts it only if the email validator or the phone number
        /// validator passes. Empty input throws ArgumentNullException, and any other invalid input
        /// throws ArgumentException.
        /// </summary>
        private string GetIdentifier(string userIdentifier)
        {
            if (Utility.IsNullOrEmpty(userIdentifier))
                throw new ArgumentNullException(nameof(userIdentifier));

            var identifier = userIdentifier.Trim();
            if (!_container.Resolve<IValidator>(ValidatorType.Email.ToString()).IsValid(identifier) &&
                !_container.Resolve<IValidator>(ValidatorType.PhoneNumber.ToString()).IsValid(identifier))
                throw new ArgumentException($"{userIdentifier} is neither an email nor a phone number", nameof(userIdentifier));

            return identifier;
        }

        /// <summary>
        /// Creates a missing contact system or invitation list on the user, so the returned list is
        /// never null and changes to it travel with the user object.
        /// </summary>
        private static List<UserInvited> GetInvitations(UserConversations user)
        {
            if (user.Contacts == null)
                user.Contacts = new UserContactsSystem();
            if (user.Contacts.InvitedUsers == null)
                user.Contacts.InvitedUsers = new List<UserInvited>();

            return user.Contacts.InvitedUsers;
        }

        private static bool IsInvitationOf(UserInvited invitation, string identifier)
        {
            return string.Equals(invitation.Identifier, identifier, StringComparison.OrdinalIgnoreCase);
        }
    }
}
