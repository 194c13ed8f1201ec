/*
 * Records one user's recommendation of a movie to other users and to email addresses, updating the
 * proposed-item lists on both sides. The public Build checks the sender, request and movie, then
 * adds a sent entry to the sender's list for each target. For each recipient found as a user, the
 * private Build adds a received entry, raises a notification, emails them if they have an address,
 * and saves them. An email that matches no user gets only the sent entry and a message. Services
 * are resolved from a shared Unity container at each use.
 */
using System;
using System.Collections.Generic;
using Common.Core.Users.AskAdvices;
using Common.Core.Users.Notifications;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Evrifen.Service.Utilities;
using Unity;
using MoreLinq;
using Common.Containers;
using System.Runtime.Serialization;
using Common.Exceptions;
using Common.Providers.Users;
using Common.Providers.Movies;
using Common.Updaters.Users;


namespace Common.Core.Users.AdviseTos

{
    public class AdviseMovieToBuilder : IAdviseMovieToBuilder
    {
        private readonly IUnityContainer _container;


        public AdviseMovieToBuilder()
        {
            // The container is taken once here, but each service is resolved from it at the moment
            // it is called.
            _container = UnityContainerCommon.GetContainer();
        }


        public void Build(string sender, AdviseMovieToRequest request)
        {
            if (sender.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(sender));
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            // Throws if the sender identifier matches no user; the movie is checked the same way,
            // so nothing is written for an unknown sender or movie.
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(sender);
            if (user == null)
                throw new UserNotExistException(nameof(user));

            var movie = _container.Resolve<IMoviesProvider>().GetMovieById(request.EntityId);
            if (movie == null)
                throw new MovieNotExistException(request.EntityId);

            // Null Contacts or ProposedItems are replaced with empty ones so that AddMovieByUser
            // always has a list to add to.
            if (user.Contacts == null)
                user.Contacts = new UserContactsSystem();
            if (user.Contacts.ProposedItems == null)
                user.Contacts.ProposedItems = new List<UserPropagatedItems>();
            // Identifiers in Users are recorded as sent without being looked up; the matching
            // users are loaded after the sender is saved.
            request.Users.ForEach(item =>
            {
                _container.Resolve<IMoviesSharedBuilder>().AddMovieByUser(user.Contacts.ProposedItems, item, request.EntityId, Common.SharedObject.Conversations.Contacts.UserPropagatedItemState.sent);
            });
            request.Emails.ForEach(item =>
            {
                // Each email is tried as a user identifier first, so an address that belongs to a
                // user is handled like a user recipient.
                var userDest = _container.Resolve<IUserProvider>().GetUserByIdentifier(item);               
                if (userDest != null)
                {
                    _container.Resolve<IMoviesSharedBuilder>().AddMovieByUser(user.Contacts.ProposedItems, userDest.Id, request.EntityId, UserPropagatedItemState.sent);
                    Build(userDest, user, request, movie);
                }
                else
                {
                    _container.Resolve<IMoviesSharedBuilder>().AddMovieByEmail(user.Contacts.ProposedItems, item, request.EntityId, UserPropagatedItemState.sent);
                    _container.Resolve<IAdviseMovieToEmailSender>().Send(user, item, movie);
                    // The sender is saved once for each email that matches no user, and saved
                    // again after the loop.
                    _container.Resolve<IUserUpdater>().UpdateUser(user);
                }
            });
            _container.Resolve<IUserUpdater>().UpdateUser(user);
            _container.Resolve<IUserProvider>().GetUsers(request.Users)
                .ForEach(userDest =>
                {
                    Build(userDest, user, request, movie);
                });
        }


        private void Build(UserConversations userDest, UserConversations user, AdviseMovieToRequest request, Cinema movie)
        {
            if (userDest.Contacts == null)
                userDest.Contacts = new UserContactsSystem();
            if (userDest.Contacts.ProposedItems == null)
                userDest.Contacts.ProposedItems = new List<UserPropagatedItems>();
            _container.Resolve<IMoviesSharedBuilder>().AddMovieByUser(userDest.Contacts.ProposedItems, user.Id, request.EntityId, Common.SharedObject.Conversations.Contacts.UserPropagatedItemState.received);
            _container.Resolve<IAdviseMovieToNotificationBuilder>().Build(userDest, user.Id, movie.Id);
            // Email may be null, so mail is sent only when the recipient has a non-empty address.
            if (userDest.Email?.Email.IsNullOrEmpty() == false)
                _container.Resolve<IAdviseMovieToEmailSender>().Send(user, userDest.Email.Email, movie);
            _container.Resolve<IUserUpdater>().UpdateUser(userDest);
        }

       
    }

    [DataContract]
    public class AdviseMovieToRequest
    {
        /// <summary>
        /// Both lists start empty, so a request that omits either still loops over it without a
        /// null error.
        /// </summary>
        public AdviseMovieToRequest()
        {
            Users = new List<string>();
            Emails = new List<string>();
        }

        [DataMember]
        public List<string> Users { get; set; }

        [DataMember]
        public List<string> Emails { get; set; }

        [DataMember]
        public string EntityId { get; set; }

        [DataMember]
        public AdviseToEntityType EntityType { get; set; }
    }
}
