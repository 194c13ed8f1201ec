/*
 * Looks up user conversation documents through the shared Mongo context's UserConversationFactory.
 * It can look them up by a list of ids, by page, by a single identifier (object id, email or phone
 * number) or by an external sign-in id. The email and phone number validators are resolved once,
 * in the constructor, from the common Unity container. Their only use is to decide which lookup a
 * single identifier gets. Empty id lists give an empty result, while empty single identifiers
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using MongoDB.Driver.Linq;
using Unity;

namespace Common.Providers.Users
{
    public class UserProvider : IUserProvider
    {
        private readonly IValidator _emailValidator;
        private readonly IValidator _phoneNumberValidator;

        public UserProvider()
        {
            // Validators are resolved by name, using the text of the ValidatorType members, so
            // these names must match the names used when the validators were registered.
            var container = UnityContainerCommon.GetContainer();
            _emailValidator = container.Resolve<IValidator>(ValidatorType.Email.ToString());
            _phoneNumberValidator = container.Resolve<IValidator>(ValidatorType.PhoneNumber.ToString());
        }

        public IList<UserConversations> GetUserContacts(UserConversations user)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            // A user whose Contacts is null passes null on, which GetUsers turns into an empty
            // list.
            return GetUsers(user.Contacts?.Users);
        }

        public IList<UserConversations> GetUsers(IEnumerable<string> userids)
        {
            // Drops ids that Utility.IsNullOrEmpty flags, and duplicates, before querying; e.g.
            // ["a", "b", "a"] becomes ["a", "b"].
            var ids = userids?.Where(a => !Utility.IsNullOrEmpty(a)).Distinct().ToList();
            // Returns early so the database is not queried when no usable id is left.
            if (ids == null || !ids.Any())
                return new List<UserConversations>();

            return MongoContext.Instance.UserConversationFactory.GetUsersByIds(ids);
        }

        public IList<UserConversations> GetUsers(int start, int offset)
        {
            return MongoContext.Instance.UserConversationFactory.GetUsers(start, offset);
        }

        public IQueryable<UserConversations> GetCompleteUsers()
        {
            return MongoContext.Instance.UserConversationFactory.GetCollectionQuery();
        }

        public IList<UserConversations> GetAllUsers()
        {
            return MongoContext.Instance.UserConversationFactory.GetItems();
        }

        public UserConversations GetUserByIdentifier(string identifier)
        {
            if (Utility.IsNullOrEmpty(identifier))
                throw new ArgumentNullException(nameof(identifier));

            var factory = MongoContext.Instance.UserConversationFactory;

            // The checks run in a fixed order: object id first, then email, then phone number, and
            // the first form that matches picks the lookup. Validation sees the untrimmed text,
            // but the email and phone lookups receive the trimmed text.
            if (identifier.IsObjectId())
                return factory.GetUserByUserId(identifier);

            if (_emailValidator.IsValid(identifier))
                return factory.GetUserByEmail(identifier.Trim());

            if (_phoneNumberValidator.IsValid(identifier))
                return factory.GetUserByPhoneNumber(identifier.Trim());

            // An identifier that fits none of the three forms gives null rather than an exception.
            return null;
        }

        public UserConversations GetUserByExternalAuthId(ExternalAuthProvider provider, string id)
        {
            if (Utility.IsNullOrEmpty(id))
                throw new ArgumentNullException(nameof(id));

            // Users without an Authentications object are filtered out first, so each provider
            // predicate below only has to null-check its own entry.
            var users = MongoContext.Instance.UserConversationFactory.GetCollectionQuery()
                .Where(a => a.Authentications != null);

            // Each case returns the first user whose entry for that provider carries the given id,
            // or null if there is none; a provider value outside the four cases throws.
            switch (provider)
            {
                case ExternalAuthProvider.Facebook:
                    return users.FirstOrDefault(a => a.Authentications.FacebookAuthentication != null && a.Authentications.FacebookAuthentication.Id == id);

                case ExternalAuthProvider.Google:
                    return users.FirstOrDefault(a => a.Authentications.GoogleAuthentication != null && a.Authentications.GoogleAuthentication.Id == id);

                case ExternalAuthProvider.Outlook:
                    return users.FirstOrDefault(a => a.Authentications.OutlookAuthentication != null && a.Authentications.OutlookAuthentication.Id == id);

                case ExternalAuthProvider.Twitter:
                    return users.FirstOrDefault(a => a.Authentications.TwitterAuthentication != null && a.Authentications.TwitterAuthentication.Id == id);

                default: throw new ArgumentOutOfRangeException(nameof(provider), provider, null);
            }
        }
    }
}
