/*
 * Integration tests for following users and movies, contact suggestions, invitations and per-user
 * dialog tracking. Users are built directly as UserConversations with fresh ids and stored through
 * the Mongo factory, which lets a test set tastes or contacts before the insert. Results are read
 * back through IUserProvider or the matching provider to see what each call persisted. The follow
 * test also reads its notification from the mail drop folder through Mails. Follow managers are
 * resolved from the shared Unity container by the name of a SubscribtionsManagerType value.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Bootstraps;
using Common.Containers;
using Common.Core.Users.Invitations;
using Common.Core.Users.Suggestions;
using Common.Core.Users.UserProfiles.Builders;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Common.Updaters.Users;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using Unity;
using Xunit;

namespace Common.Tests.Users
{
    public class FollowsTests
    {
        private static UserConversations NewUser(Action<UserConversations> complete = null)
        {
            var tag = Guid.NewGuid().ToString("N");
            // The GUID in first name and email keeps accounts apart across runs; the id is set
            // here so it is known before the insert.
            var user = new UserConversations("First" + tag, "Last", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 }) { Id = ObjectId.GenerateNewId().ToString() };
            // complete runs before Add, so what it sets is part of the stored user.
            complete?.Invoke(user);
            MongoContext.Instance.UserConversationFactory.Add(user);
            return user;
        }

        private static UserConversations Read(string id) => UnityContainerCommon.GetContainer().Resolve<IUserProvider>().GetUserByIdentifier(id);

        /// <summary>The mails sent to this address (EmailManager sends after the call returns: waits for one)</summary>
        private static List<JObject> Mails(string to)
        {
            var folder = ConfigurationManager.AppSettings["mail-drop-location"];
            var mails = new List<JObject>();
            // Up to 100 checks; the sleep sits in the increment, so it follows every check, hits
            // included, for a wait of about ten seconds at most.
            for (var i = 0; i < 100 && !mails.Any(); i++, Thread.Sleep(100))
                mails = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").Select(a => JObject.Parse(File.ReadAllText(a))).Where(a => a["To"].Any(t => t.ToString() == to)).ToList() : mails;
            return mails;
        }

        [Fact]
        public void UsersFollowUsersAndMovies()
        {
            // Mappings are initialized before the handlers below build profiles.
            AutomapBootstrap.InitializeMap();
            var container = UnityContainerCommon.GetContainer();
            var (a, b) = (NewUser(), NewUser());
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "Followed", Link = "/movie/" + Guid.NewGuid() };
            MongoContext.Instance.CinemaFactory.Add(movie);

            var users = container.Resolve<ISubscribtionsManager>(SubscribtionsManagerType.Users.ToString());
            // The follow is made both ways, so later b shows counts of 1 each way and both flags
            // true.
            users.Subscribe(a.Id, b.Id);
            users.Subscribe(b.Id, a.Id);
            // b gets exactly one mail, the notice that a follows it; the subject carries a's name
            // and the body its name and id.
            var mail = Assert.Single(Mails(b.Email.Email));
            Assert.Equal(a.Name + " vous suit sur Torretor.com", mail["Subject"].ToString());
            Assert.Contains($"{a.Name} (utilisateur {a.Id})", mail["Html"].ToString());
            var handler = container.Resolve<IUserSubscriptionsHandler>();
            Assert.True(handler.IsSubscription(a.Id, b.Id));
            Assert.True(handler.IsSubscribers(a.Id, b.Id));
            // Seen by a, the one followed profile is b, with one follow each way and both flags
            // true relative to a.
            var profile = Assert.Single(handler.GetSubscriptions(a.Id, a.Id, 0, 10));
            Assert.Equal((b.Id, 1, 1, true, true), (profile.Id, profile.SubscriptionsCount, profile.SubscribersCount, profile.IsSubscription, profile.IsSubscriber));
            // A null viewer is accepted for the follower list.
            Assert.Equal(a.Id, Assert.Single(handler.GetSubscribers(null, b.Id, 0, 10)).Id);

            // Only a's follow of b is removed; b still follows a.
            users.Unsubscribe(a.Id, b.Id);
            Assert.False(handler.IsSubscription(a.Id, b.Id));
            Assert.False(handler.IsSubscribers(b.Id, a.Id));
            Assert.Empty(handler.GetSubscribers(null, b.Id, 0, 10));

            var movies = container.Resolve<ISubscribtionsManager>(SubscribtionsManagerType.Movies.ToString());
            // A movie follow is stored on both sides, the user's movie subscriptions and the
            // movie's subscribers, and Unsubscribe clears both.
            movies.Subscribe(a.Id, movie.Id);
            Assert.Equal(movie.Id, Assert.Single(Read(a.Id).Subscribtions.Movies.Subscriptions));
            Assert.Equal(a.Id, Assert.Single(container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).SubscribedUsers.Subscribers));
            movies.Unsubscribe(a.Id, movie.Id);
            Assert.Empty(Read(a.Id).Subscribtions.Movies.Subscriptions);
            Assert.Empty(container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).SubscribedUsers.Subscribers);
        }

        [Fact]
        public void FollowingRefusesUnknownUsersAndMovies()
        {
            var container = UnityContainerCommon.GetContainer();
            var user = NewUser();
            var unknown = ObjectId.GenerateNewId().ToString();
            var users = container.Resolve<ISubscribtionsManager>(SubscribtionsManagerType.Users.ToString());
            var movies = container.Resolve<ISubscribtionsManager>(SubscribtionsManagerType.Movies.ToString());

            // An unknown follower, target user or movie gives OpenQA.Selenium.NotFoundException,
            // the exact type Assert.Throws requires.
            Assert.Throws<OpenQA.Selenium.NotFoundException>(() => users.Subscribe(unknown, user.Id));
            Assert.Throws<OpenQA.Selenium.NotFoundException>(() => users.Subscribe(user.Id, unknown));
            Assert.Throws<OpenQA.Selenium.NotFoundException>(() => movies.Subscribe(user.Id, unknown));
            Assert.Throws<ArgumentNullException>(() => users.Subscribe(user.Id, null));
            Assert.Throws<UserNotExistException>(() => container.Resolve<IUserSubscriptionsHandler>().GetSubscriptions(null, unknown, 0, 10));
            Assert.Throws<UserNotExistException>(() => container.Resolve<IUserSubscriptionsHandler>().GetSubscribers(null, unknown, 0, 10));
            // The refused calls left no subscriptions object on the existing user.
            Assert.Null(Read(user.Id).Subscribtions);
        }

        [Fact]
        public void ContactsAreSuggestedByTheFavoritesTheyShare()
        {
            var container = UnityContainerCommon.GetContainer();
            var tag = Guid.NewGuid().ToString("N");
            var movieId = ObjectId.GenerateNewId().ToString();
            // Builds a completer giving a degree for this run's category and, when movie is not
            // null, a degree-5 like of that movie.
            Action<UserConversations> likes(int degree, string movie) => u =>
            {
                u.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Drama" + tag, Degree = degree });
                if (movie != null) u.Movies.Elements.Add(new MovieLiked { Degree = 5, Movie = new FilmBase { Id = movie } });
            };
            // user 4 with the movie, close 3 with it, far 5 without, contact 5 with it, and an
            // unnamed user at 2 without it.
            var user = NewUser(likes(4, movieId));
            var close = NewUser(likes(3, movieId));
            var far = NewUser(likes(5, null));
            var contact = NewUser(likes(5, movieId));
            NewUser(likes(2, null));
            // contact becomes an existing contact of user, and the change is saved.
            user.Contacts.Users.Add(contact.Id);
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);

            var provider = container.Resolve<IContactSuggestionProvider>();
            // For user, contact and the user at degree 2 are left out; close ranks before far.
            Assert.Equal(new[] { close.Id, far.Id }, provider.Suggest(user.Id).Select(a => a.Id));
            // With the movie list given, far gets the three users who like that movie, in this
            // order.
            Assert.Equal(new[] { user.Id, close.Id, contact.Id }, provider.Suggest(far.Id, null, null, new List<string> { movieId }).Select(a => a.Id));
            // An empty list instead of null yields no suggestions.
            Assert.Empty(provider.Suggest(user.Id, new List<string>(), null, null));
            // Starting at 1 with count 5 skips close and leaves far, with its name.
            var suggested = Assert.Single(container.Resolve<IContactSuggestionBuilder>().Suggest(user.Id, 1, 5));
            Assert.Equal((far.Id, far.Name), (suggested.Id, suggested.Name));
            Assert.Throws<UserNotExistException>(() => provider.Suggest(ObjectId.GenerateNewId().ToString()));
        }

        [Fact]
        public void InvitationsAreAddedOnceThenFollowed()
        {
            var manager = UnityContainerCommon.GetContainer().Resolve<IUserInvitationsManager>();
            var (user, other) = (NewUser(), NewUser());
            // Padding and case differ, yet one invitation is stored, as the trimmed lower-case
            // address.
            manager.AddNewInvitation(user, " friend@mail.test ");
            manager.AddNewInvitation(user, "FRIEND@mail.test");
            // A phone number is accepted and kept as written, spaces included.
            manager.AddNewInvitation(other, "+33 6 12 34 56 78");
            // Updating by the plain address moves user's invitation to Registered; the other
            // user's stays Invited.
            manager.UpdateUserInvitedStatus(user, "friend@mail.test", UserInvitedProgressType.Registered);

            var invited = Assert.Single(Read(user.Id).Contacts.InvitedUsers);
            Assert.Equal(("friend@mail.test", UserInvitedProgressType.Registered), (invited.Identifier, invited.Progress));
            invited = Assert.Single(Read(other.Id).Contacts.InvitedUsers);
            Assert.Equal(("+33 6 12 34 56 78", UserInvitedProgressType.Invited), (invited.Identifier, invited.Progress));
            // Text that is neither an email nor a phone number gives ArgumentException.
            Assert.Throws<ArgumentException>(() => manager.AddNewInvitation(user, "not a contact"));
            Assert.Throws<ArgumentNullException>(() => manager.AddNewInvitation(null, "friend@mail.test"));
        }

        [Fact]
        public void TrackingKeepsEachUsersFlagsAndCounters()
        {
            var container = UnityContainerCommon.GetContainer();
            var builder = container.Resolve<IUserTrackingBuilder>();
            // Tracking is keyed by bare ids; no accounts are created for them.
            var (first, second) = (ObjectId.GenerateNewId().ToString(), ObjectId.GenerateNewId().ToString());
            // Two closing events count 2 and one display counts 1.
            builder.InviteContactsAddClosingEvent(first);
            builder.InviteContactsAddClosingEvent(first);
            builder.InviteContactAddDisplayed(first);
            builder.InviteContactPutNeverToAsk(first);
            builder.CatInvestPutNeverToAsk(first);
            // second sets only the tag flag, and none of first's values show up on it.
            builder.TagInvestPutNeverToAsk(second);

            var provider = container.Resolve<IUserTrackingProvider>();
            var tracking = provider.GetUser(first);
            Assert.Equal((2, 1, true, true, false), (tracking.InviteContactsDialog.ClosingEventCount, tracking.InviteContactsDialog.TimesDisplayed,
                tracking.InviteContactsDialog.NeverToAsk, tracking.CatInvestNeverAsk, tracking.TagInvestNeverAsk));
            tracking = provider.GetUser(second);
            Assert.Equal((0, false, false, true), (tracking.InviteContactsDialog.ClosingEventCount, tracking.InviteContactsDialog.NeverToAsk,
                tracking.CatInvestNeverAsk, tracking.TagInvestNeverAsk));
            // An id with no recorded events reads as null rather than an empty record.
            Assert.Null(provider.GetUser(ObjectId.GenerateNewId().ToString()));
            Assert.Throws<ArgumentNullException>(() => builder.CatInvestPutNeverToAsk(null));
        }
    }
}
