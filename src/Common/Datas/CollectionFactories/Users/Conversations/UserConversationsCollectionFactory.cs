/*
 * Stores and looks up UserConversations documents in MongoDB, one document per user. A user is
 * created either from credentials (CreateAccount) or from a first chat message
 * (AddUserConversation). A chat message finds its user by the sender id held in the block for that
 * provider, then either inserts a new document or appends the conversation to the existing one.
 * Every update of an existing user in this class goes through UpdateUser. UpdateUser runs the
 * container-resolved actor cleaner over the user's series elements, then replaces the whole stored
 * document by Id. UserConversationCompletor fills name, photo and link from the provider before a
 * conversation is attached.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Critics;
using Common.Resources;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using MongoDB.Driver;
using Unity;

namespace Common.Datas.CollectionFactories.Users
{
    public class UserConversationsCollectionFactory : CollectionFactory<UserConversations>
    {
        public UserConversationsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        /// <summary>
        /// The insert does not hand back the Id, so the new user is read back by first name, last
        /// name and email to obtain it. If nothing matches, the generic exception below is raised.
        /// If two stored users share all three values, SingleOrDefault throws instead.
        /// </summary>
        public string CreateAccount(string firstName, string lastName, string email, byte[] passwordHash, byte[] passwordSalt)
        {
            var user = new UserConversations(firstName, lastName, email, passwordHash, passwordSalt) { Photo = ImagesResources.UserEmpty };
            Add(user);

            var userCreated = GetCollectionQuery().SingleOrDefault(a => a.FirstName == firstName && a.LastName == lastName && a.Email != null && a.Email.Email == email);
            if(userCreated == null)
                throw new Exception(string.Format("User {0} {1} just created doesn't longer exist.", firstName, lastName));

            return userCreated.Id;
        }

        /// <summary>
        /// Loads the user by Id, overwrites only the two name fields and writes the full document
        /// back through UpdateUser. An unknown Id throws; no user is created.
        /// </summary>
        public void UpdateAccount(string id, string firstName, string lastName)
        {
            var user = GetUserByUserId(id);
            if (user == null)
                throw new Exception(string.Format("User with {0} doesn't exist.", id));

            user.FirstName = firstName;
            user.LastName = lastName;
            UpdateUser(user);
        }

        /// <summary>
        /// Follows the same load, modify and replace steps as UpdateAccount, storing the new hash
        /// and salt together as a pair.
        /// </summary>
        public void ResetPassword(string userid, byte[] passwordHash, byte[] passwordSalt)
        {
            var user = GetUserByUserId(userid);
            if (user == null)
                throw new Exception(string.Format("User with {0} doesn't exist.", userid));

            user.PasswordHash = passwordHash;
            user.PasswordSalt = passwordSalt;
            UpdateUser(user);
        }

        /// <summary>
        /// Picks the per-provider conversation block that senderId is matched against. None returns
        /// null without running a query, and a value outside the listed cases throws.
        /// SingleOrDefault throws if two users share one sender id on the same provider.
        /// </summary>
        public UserConversations GetUserWithConversations(string senderId, ProviderConversationType type)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    return GetCollectionQuery().SingleOrDefault(a => a.FacebookConversations.SenderId == senderId);
                case ProviderConversationType.MicrosoftEmulator:
                    return GetCollectionQuery().SingleOrDefault(a => a.MicrosoftEmulatorConversations.SenderId == senderId);

                case ProviderConversationType.Skype:
                    return GetCollectionQuery().SingleOrDefault(a => a.SkypeConversations.SenderId == senderId);
                
                case ProviderConversationType.Test:
                    return GetCollectionQuery().SingleOrDefault(a => a.TestConversations.SenderId == senderId);

                case ProviderConversationType.None:
                    return null;

                default: throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
        
        /// <summary>
        /// Reached only when no user exists for this sender. It builds the user from the sender id
        /// and provider and enriches it from the provider. The first conversation is attached
        /// afterwards, then the user is inserted.
        /// </summary>
        private void AddNewUserWithConversations(string senderId, ProviderConversationType type, ConversationItem conversation)
        {
            var workingItem = new UserConversations(senderId, type) { Photo = ImagesResources.UserEmpty };
            CompleteInformations(workingItem, type);

            workingItem.AddConversation(type, conversation);
            Add(workingItem);
        }

        /// <summary>
        /// Replaces the stored document whose Id matches with this object, so every field, set or
        /// not, is written over. The cleaner runs before the replace, so the cleaned
        /// Series.Elements is what gets stored; when Series is null the cleaner receives null. Wait
        /// blocks until the replace finishes, and a failure surfaces as an AggregateException.
        /// </summary>
        public void UpdateUser(UserConversations conversations)
        {
            var cleaner = UnityContainerCommon.GetContainer().Resolve<IActorBaseCleaner>();
            cleaner.Clean(conversations.Series?.Elements);

            var userFilter = Builders<UserConversations>.Filter
               .Eq(s => s.Id, conversations.Id);

            Db.GetCollection<UserConversations>(CollectionName).ReplaceOneAsync(userFilter, conversations).Wait();
        }
        
        /// <summary>
        /// New senders go through AddNewUserWithConversations. Existing senders are re-enriched
        /// from the provider on every message before the conversation is appended and saved. For
        /// MicrosoftEmulator, this re-enrichment gives the user a new random name on each call.
        /// </summary>
        public void AddUserConversation(string senderId, ProviderConversationType type, ConversationItem conversation)
        {
            var userConversation = GetUserWithConversations(senderId, type);
            if (userConversation == null)
            {
                AddNewUserWithConversations(senderId, type, conversation);
                return;
            }

            CompleteInformations(userConversation, type);
            userConversation.AddConversation(type, conversation);

            UpdateUser(userConversation);
        }

        /// <summary>
        /// Mutates the passed user in place and saves nothing; the caller must persist the user
        /// afterwards.
        /// </summary>
        private static void CompleteInformations(UserConversations user, ProviderConversationType type)
        {
            var updater = new UserConversationCompletor(user, type);
            updater.Complete();
        }

        /// <summary>
        /// The offset argument is used as a count: results are sorted newest first by CreatedDate
        /// and at most offset items are returned. For example, offset 5 with 12 stored
        /// conversations returns the 5 latest. Returns null rather than an empty list when the user
        /// is not found, when type is None, or when GetConversations returns null.
        /// </summary>
        public System.Collections.Generic.List<ConversationItem> GetPreviousConversations(string senderId, ProviderConversationType type, int offset)
        {
            var conversations = GetUserWithConversations(senderId, type)?.GetConversations(type);

            return conversations?.OrderByDescending(o => o.CreatedDate).Take(offset).ToList();
        }
    
        /// <summary>
        /// An unknown sender is ignored; no user is created for it.
        /// </summary>
        public void SetLocation(string senderid, ProviderConversationType type, UserLocation location)
        {
            var user = GetUserWithConversations(senderid, type);
            if (user == null)
                return;

            user.UserLocation = location;
            UpdateUser(user);
        }
        
        /// <summary>
        /// Looks the user up directly by Id, and an unknown Id does nothing. The found user must
        /// already have an Email sub-document.
        /// </summary>
        public void ActivateEmail(string id)
        {
            var user = GetCollectionQuery().SingleOrDefault(a => a.Id == id);
            if (user == null)
                return;

            user.Email.EmailIsActivated = true;
            UpdateUser(user);
        }

        /// <summary>
        /// Same steps as ActivateEmail, applied to PhoneNumber, which must be non-null on the found
        /// user.
        /// </summary>
        public void ActivatePhoneNumber(string id)
        {
            var user = GetCollectionQuery().SingleOrDefault(a => a.Id == id);
            if (user == null)
                return;

            user.PhoneNumber.IsActivated = true;
            UpdateUser(user);
        }

        /// <summary>
        /// Loads the whole collection, then filters it in memory. Ids with no stored user are
        /// simply absent, and the result follows collection order, not the order of userids.
        /// </summary>
        public System.Collections.Generic.List<UserConversations> GetUsersAsContact(System.Collections.Generic.List<string> userids)
        {
            return GetCollectionQuery().ToList().Where(a => userids.Any(b => b == a.Id)).ToList();
        }

        /// <summary>
        /// Users without an Email sub-document are skipped; the address must match exactly.
        /// </summary>
        public bool UserByEmailExist(string email)
        {
            return GetCollectionQuery().Any(a => a.Email != null && a.Email.Email == email);
        }

        /// <summary>
        /// Exact match on the stored number, unlike GetUserByPhoneNumber, which normalizes prefixes
        /// first.
        /// </summary>
        public bool UserByEmailPhoneNumberExist(string phoneNumber)
        {
            return GetCollectionQuery().Any(a => a.PhoneNumber != null && a.PhoneNumber.PhoneNumber == phoneNumber);
        }

        public UserConversations GetUserByEmail(string email)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Email != null && a.Email.Email == email);
        }

        /// <summary>
        /// Searches the Facebook, Skype and MicrosoftEmulator blocks for the link; Test
        /// conversations are not searched.
        /// </summary>
        public UserConversations GetUserByProviderLink(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => (a.FacebookConversations != null && a.FacebookConversations.Link == link) ||
                                                        (a.SkypeConversations != null && a.SkypeConversations.Link == link) ||
                                                        (a.MicrosoftEmulatorConversations != null && a.MicrosoftEmulatorConversations.Link == link));
        }

        /// <summary>
        /// Compares normalized forms of both numbers through GetItems, and stored entries with
        /// empty numbers are skipped. For example, a stored "+4412" and an input "004412" both
        /// become "4412" and match.
        /// </summary>
        public UserConversations GetUserByPhoneNumber(string phoneNumber)
        {
            return GetItems().SingleOrDefault(a => a.PhoneNumber != null && !a.PhoneNumber.PhoneNumber.IsNullOrEmpty() &&
                    NormalizePhoneNumber(a.PhoneNumber.PhoneNumber)
                     ==
                     NormalizePhoneNumber(phoneNumber));
        }

        /// <summary>
        /// Removes every plus sign, then one leading "00": "0044123" becomes "44123". A local
        /// "0123" is left unchanged, because only a double zero is stripped.
        /// </summary>
        private static string NormalizePhoneNumber(string phoneNumber)
        {
            var normalized = phoneNumber.Replace("+", string.Empty);
            return normalized.StartsWith("00") ? normalized.Substring(2) : normalized;
        }

        /// <summary>
        /// Users lacking an Email are excluded, and the result order is not tied to the order of
        /// emails.
        /// </summary>
        public System.Collections.Generic.List<UserConversations> GetUsersByEmails(System.Collections.Generic.List<string> emails)
        {
            return GetCollectionQuery().Where(a => a.Email != null && emails.Contains(a.Email.Email)).ToList();
        }

        /// <summary>
        /// A null ids returns every user, while an empty sequence returns none.
        /// </summary>
        public System.Collections.Generic.List<UserConversations> GetUsersByIds(System.Collections.Generic.IEnumerable<string> ids)
        {
            return GetCollectionQuery().Where(a => ids == null || ids.Contains(a.Id)).ToList();
        }
        
        /// <summary>
        /// Loads the whole collection into memory, lower-cases the term once, and lets HasThisName
        /// decide the match for each user.
        /// </summary>
        public System.Collections.Generic.List<UserConversations> GetUserByNames(string term)
        {
            return GetCollectionQuery().ToList().Where(a => a.HasThisName(term.ToLower())).ToList();
        }

        public UserConversations GetUserByUserId(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Id == userid);    
        }

        /// <summary>
        /// Matches Name exactly; SingleOrDefault throws if two users share the name.
        /// </summary>
        public UserConversations GetUserByName(string name)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Name == name);
        }

        /// <summary>
        /// Pages by Name in ascending order: start is the number of users skipped and offset is the
        /// page size. For example, start 20 with offset 10 returns the 21st to 30th users.
        /// </summary>
        public System.Collections.Generic.List<UserConversations> GetUsers(int start, int offset)
        {
            return GetCollectionQuery().OrderBy(a => a.Name).Skip(start).Take(offset).ToList();
        }
    }

    /// <summary>
    /// Fills display data on a user from its provider. Only the Facebook and MicrosoftEmulator
    /// cases change anything, and the Skype, Test and None cases leave the user as it is.
    /// </summary>
    public class UserConversationCompletor
    {
        private readonly UserConversations _user;
        private readonly ProviderConversationType _type;

        public UserConversationCompletor(UserConversations user, ProviderConversationType type)
        {
            _user = user;
            _type = type;
        }

        public void Complete()
        {
            switch (_type)
            {
                case ProviderConversationType.Facebook:
                    // Fetches the profile by the user's sender id. Name is always overwritten, but
                    // Photo only when the profile has a picture, so otherwise the default
                    // empty-user image stays. Link is stored only when the Facebook block exists.
                    var profile = new FacebookHttpLib.FacebookApiHandler().GetFacebookProfile(_user.GetSenderId());
                    _user.Name = $"{profile.FirstName} {profile.LastName}";
                    if(!profile.ProfilePic.IsNullOrEmpty())
                        _user.Photo = profile.ProfilePic;

                    if(_user.FacebookConversations != null)
                        _user.FacebookConversations.Link = profile.Link;

                    break;

                case ProviderConversationType.Skype:
                case ProviderConversationType.Test:
                case ProviderConversationType.None:
                    break;

                case ProviderConversationType.MicrosoftEmulator:
                    // Random.Next excludes its upper bound, so the placeholder name ranges from
                    // "User 1" to "User 99". The photo is the same fixed image for every such
                    // user.
                    _user.Name = $"User {new Random().Next(1, 100)}";
                    _user.Photo = "http://bot.service.example/Images/profile.photo.png";
                    break;

                default: throw new ArgumentOutOfRangeException("_type", _type, null);
            }
        }
    }
}
