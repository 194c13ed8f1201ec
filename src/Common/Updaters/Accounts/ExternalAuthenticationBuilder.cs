/*
 * Signs up or links a user through an external provider. An existing user found by email is
 * reused; otherwise a new one is built from the given names, email, password hash and salt. The
 * provider's authentication record is set on the user, which is then updated if it already has an
 * id or created through the account builder if not.
 */
using Common.Containers;
using Common.Providers.Users;
using Common.Resources;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Accounts
{
    public class ExternalAuthenticationBuilder : IExternalAuthenticationBuilder
    {
        private readonly IExternalAuthFactory _externalAuthFactory;
        private readonly IAccountBuilder _accountBuilder;
        private readonly IUserProvider _userProvider;
        private readonly IUserUpdater _userUpdater;

        /// <summary>
        /// All four dependencies come from the shared Unity container, so each interface must be
        /// registered there before this constructor runs.
        /// </summary>
        public ExternalAuthenticationBuilder()
        {
            var unityContainer = UnityContainerCommon.GetContainer();
            _externalAuthFactory = unityContainer.Resolve<IExternalAuthFactory>();
            _accountBuilder = unityContainer.Resolve<IAccountBuilder>();
            _userProvider = unityContainer.Resolve<IUserProvider>();
            _userUpdater = unityContainer.Resolve<IUserUpdater>();
        }

        public void CreateAccount(ExternalAuthProvider provider, string externalId, string firstName, string lastName, string email, byte[] passwordHash, byte[] passwordSalt)
        {
            // The user is looked up by email only; externalId plays no part in finding an existing
            // user.
            var user = _userProvider.GetUserByIdentifier(email) ?? new UserConversations(firstName, lastName, email,
                           passwordHash, passwordSalt);

            // A user without an id is treated as new and gets the empty-user image; an existing
            // user keeps its current photo.
            if (Utility.IsNullOrEmpty(user.Id))
            {
                user.Photo = ImagesResources.UserEmpty;
            }
            // Users stored before any external login may have no authentications container, so one
            // is created before a provider slot is set.
            if (user.Authentications == null)
            {
                user.Authentications = new ExternalAuthentications();
            }

            // Linking a provider again replaces its previous record and CreateDate. A provider
            // value outside these four cases sets nothing, but the user is still saved below.
            switch (provider)
            {
                case ExternalAuthProvider.Facebook:
                    user.Authentications.FacebookAuthentication = _externalAuthFactory.Create(provider, externalId);
                    break;

                case ExternalAuthProvider.Google:
                    user.Authentications.GoogleAuthentication = _externalAuthFactory.Create(provider, externalId);
                    break;

                case ExternalAuthProvider.Outlook:
                    user.Authentications.OutlookAuthentication = _externalAuthFactory.Create(provider, externalId);
                    break;

                case ExternalAuthProvider.Twitter:
                    user.Authentications.TwitterAuthentication = _externalAuthFactory.Create(provider, externalId);
                    break;
            }

            // This branch keeps AccountBuilder's rule, which throws for a user that already has an
            // id.
            if (!Utility.IsNullOrEmpty(user.Id))
            {
                _userUpdater.UpdateUser(user);
            }
            else
            {
                _accountBuilder.CreateAccount(user);
            }
        }
    }
}
