/*
 * Applies single profile edits to a stored user. Most methods load the user by identifier through
 * the resolved user provider, throw UserNotExistException when none is found, change one field or
 * the website list, and write the whole user back through the user conversation factory.
 * UpdateUser instead saves a user object it is given, and first builds its searched entity when
 * that user has an Id. The name and photo edits also clear the sync flags on linked Facebook and
 * Skype conversations.
 */
using Common.Containers;
using Common.Core.Search.Cache.Models;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Updaters.Users
{
    public class UserUpdater : IUserUpdater
    {
        private readonly IUnityContainer _container;

        public UserUpdater()
        {
            this._container = UnityContainerCommon.GetContainer();
        }

        public void SaveUserName(string userid, string firstName, string lastName)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
            {
                throw new UserNotExistException(userid);
            }
            user.FirstName = firstName;
            user.LastName = lastName;
            UpdateSynchronisation(user);
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void SaveAlias(string userId, string alias)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }
            // The alias is written to both Alias and Name, so after this call both fields hold the
            // same value.
            user.Alias = alias;
            user.Name = alias;

            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void SaveEmail(string userId, string email)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }
            // A user without an email entity gets a new one so the address can be set. An existing
            // entity keeps its other fields.
            if (user.Email == null)
            {
                user.Email = new EmailEntity();
            }
            user.Email.Email = email;
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void AddWebSite(string userId, string website)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }
            if (user.WebSites == null)
            {
                user.WebSites = new List<WebSite>();
            }
            // Links are compared with exact, case-sensitive string equality. Adding a link that is
            // already present saves the user unchanged, while a link that differs only in casing
            // is added as a second entry.
            if (user.WebSites.All(a => a.Link != website))
            {
                user.WebSites.Add(new WebSite { Link = website });
            }
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void UpdateWebSite(string userId,string prevWebSite, string newWebSite)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }
            if (user.WebSites == null)
            {
                user.WebSites = new List<WebSite>();
            }

            // This removes every entry equal to prevWebSite, then adds newWebSite if it is absent.
            // With [a, b], replacing a with b gives [b]. Replacing a link that is not in the list
            // just appends the new one.
            user.WebSites = user.WebSites.Where(a => a.Link != prevWebSite).ToList();
            if (user.WebSites.All(a => a.Link != newWebSite))
            {
                user.WebSites.Add(new WebSite { Link = newWebSite });
            }
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void DeleteWebSite(string userId, string webSite)
        {
            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }
            if (user.WebSites == null)
            {
                user.WebSites = new List<WebSite>();
            }
            // Deleting a link that is not present leaves the list unchanged, but the user is still
            // saved.
            user.WebSites = user.WebSites.Where(a => a.Link != webSite).ToList();
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void UpdateUser(UserConversations user)
        {
            // A user without an Id skips the searched-entity build, but the save below still runs.
            if (!user.Id.IsNullOrEmpty())
            {
                this._container.Resolve<ISearchedEntityBuilder>().Build(user, SearchedEntityType.User);
            }

            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        public void SetProfilePhoto(string userId, string imageUrl)
        {
            // The URL is checked before the user is loaded, so an empty URL fails without any
            // lookup.
            if (imageUrl.IsNullOrEmpty())
            {
                throw new ArgumentNullException("imageUrl");
            }

            var user = this._container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            user.Photo = imageUrl;
            UpdateSynchronisation(user);
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
        }

        /// <summary>
        /// Flags are cleared only on conversation links that exist. A user without a Facebook or
        /// Skype link is left unchanged on that side.
        /// </summary>
        private static void UpdateSynchronisation(UserConversations user)
        {
            if (user.FacebookConversations != null)
            {
                user.FacebookConversations.ToSynchronize = false;
            }
            if (user.SkypeConversations != null)
            {
                user.SkypeConversations.ToSynchronize = false;
            }
        }
    }
}
