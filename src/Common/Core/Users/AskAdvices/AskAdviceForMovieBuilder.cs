/*
 * Records an ask-advice request for a movie. The sender's contact list gets a sent entry for each
 * recipient, and each registered recipient gets a received entry, a notification and, if it has an
 * address, an email. The public Build checks its input, loads the sender and the movie, then
 * handles the user ids and then the email addresses, matching each address to a registered user
 * where it can. The private Build applies the receiving side to one user and saves that user.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Common.Core.Users.Notifications;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using MoreLinq;
using Unity;

namespace Common.Core.Users.AskAdvices
{
    public class AskAdviceForMovieBuilder : IAskAdviceForMovieBuilder
    {
        /// <summary>
        /// Taken once from the shared container in the constructor; each collaborator is resolved
        /// from it at the point of use.
        /// </summary>
        private readonly IUnityContainer _container;

        public AskAdviceForMovieBuilder()
        {
            _container = Containers.UnityContainerCommon.GetContainer();
        }

        public void Build(string sender, AskAdviceRequest request)
        {
            if(Utility.IsNullOrEmpty(sender))
                throw new ArgumentNullException(nameof(sender));

            if (request == null)
                throw new ArgumentNullException(nameof(request));

            var userProvider = _container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(sender);

            if (user == null)
                throw new UserNotExistException(nameof(user));

            var moviesProvider = _container.Resolve<IMoviesProvider>();

            var movie = moviesProvider.GetMovieById(request.EntityId);

            if (movie == null)
                throw new MovieNotExistException(request.EntityId);
                

            // The Add calls below write into AskAdviceItems, so both levels are created here when
            // missing.
            if (user.Contacts == null)
                user.Contacts = new UserContactsSystem();

            if (user.Contacts.AskAdviceItems == null)
                user.Contacts.AskAdviceItems = new List<UserPropagatedItems>();


            // User ids get their sent entry without being looked up; only the final GetUsers call
            // resolves them to recipients.
            request.Users.ForEach(item =>
            {
                _container.Resolve<IMoviesSharedBuilder>()
                    .AddMovieByUser(user.Contacts.AskAdviceItems, item,request.EntityId, UserPropagatedItemState.sent);
            });

            request.Emails.ForEach(item =>
            {
                // An email address is first tried as a user identifier, so a registered friend is
                // handled like a user id rather than by email.
                var userFriend = userProvider.GetUserByIdentifier(item);

                if (userFriend != null)
                {
                    _container.Resolve<IMoviesSharedBuilder>()
                        .AddMovieByUser(user.Contacts.AskAdviceItems, userFriend.Id, request.EntityId, UserPropagatedItemState.sent);
                    Build(userFriend, user, request, movie);
                    // Leaves only this lambda, so the sender is not also given an email-keyed
                    // entry or a second email for this address.
                    return;
                }
                    

                _container.Resolve<IMoviesSharedBuilder>()
                    .AddMovieByEmail(user.Contacts.AskAdviceItems, item, request.EntityId, UserPropagatedItemState.sent);

                _container.Resolve<IAskAdviceForMoviEmailSender>().Send(user, item, movie);

                _container.Resolve<IUserUpdater>().UpdateUser(user);
            });

            // Saves the sender's sent entries before the recipients from request.Users are
            // processed.
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            userProvider.GetUsers(request.Users).ForEach(userDest =>
            { Build(userDest, user, request, movie);});
        }

        /// <summary>
        /// Receiving side for one recipient: adds a received entry keyed by the sender's id, builds
        /// the notification, emails if possible, then saves the recipient.
        /// </summary>
        private void Build(UserConversations userDest,UserConversations user, AskAdviceRequest request, SharedObject.Cinemas.Cinema movie)
        {
            if (userDest.Contacts == null)
                userDest.Contacts = new UserContactsSystem();

            if (userDest.Contacts.AskAdviceItems == null)
                userDest.Contacts.AskAdviceItems = new List<UserPropagatedItems>();
            _container.Resolve<IMoviesSharedBuilder>()
                        .AddMovieByUser(userDest.Contacts.AskAdviceItems,user.Id,request.EntityId, UserPropagatedItemState.received);

            _container.Resolve<IAskAdviceForMovieUserNotificationBuilder>()
                .Build(userDest, user.Id, movie.Id);

            // Sends only when the recipient has an email object holding a non-empty address;
            // otherwise the notification is the only signal.
            if (userDest.Email != null && !Utility.IsNullOrEmpty(userDest.Email.Email))
                _container.Resolve<IAskAdviceForMoviEmailSender>().Send(user, userDest.Email.Email, movie);

            _container.Resolve<IUserUpdater>().UpdateUser(userDest);
        }
    }

    [DataContract]
    public class AskAdviceRequest
    {
        /// <summary>
        /// Starts both lists empty, so a request built in code with no recipients makes Build run
        /// no loop bodies.
        /// </summary>
        public AskAdviceRequest()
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
        public AskAdviceEntityType EntityType { get; set; }
    }
}
