/*
 * Tests that notification response builders, resolved by notification type name from the shared
 * Unity container, turn stored notification data into typed responses, and that the paged
 * notification reader returns a user's notifications newest first. Each test creates its own user
 * and movie in the Mongo store through MongoContext, so the store must be reachable. Records get
 * fresh ObjectId values, so tests do not see each other's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Users.Notifications;
using Common.Core.Users.Notifications.ResponseBuilders;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.Tests.Notes;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Parts
{
    public class UsersRulesTests
    {
        /// <summary>
        /// One container is built when the class is first used and shared by both tests; every
        /// builder and provider below is resolved from it.
        /// </summary>
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// A fresh ObjectId string is unique to this run. It also serves as a well-formed id that
        /// points at no stored user or movie, which the failure cases rely on.
        /// </summary>
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Stores a minimal movie with a unique link and returns only its id, which is what the
        /// notifications reference.
        /// </summary>
        private static string NewMovie()
        {
            var movie = new Cinema { Id = NewId(), Name = "M", Link = "/movie/" + Guid.NewGuid() };
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie.Id;
        }

        [Fact]
        public void EachNotificationTypeHasItsBuilderWhichRefusesAnotherTypeAndAMissingMovieOrUser()
        {
            var user = EpisodeNoteTests.NewUser();
            var movie = NewMovie();
            var parent = new UserNotificationData { Id = NewId(), UserId = user };
            var notifications = new List<UserNotificationData>
            {
                new AskAdviceForMovieUserNotificationData(parent) { MovieId = movie, UserSender = user },
                new ResponseForMovieAdviceAskingNotificationData(parent) { MovieId = movie, UserResponder = user },
                new AdviseMovieToUserNotificationData(parent) { MovieId = movie, UserSender = user },
            };
            // noMovie names a movie that was never stored, and noUser names a sender that was
            // never stored. Both are given to the loaders, so the failure must come from the
            // builder itself.
            var noMovie = new AdviseMovieToUserNotificationData(parent) { MovieId = NewId(), UserSender = user };
            var noUser = new AskAdviceForMovieUserNotificationData(parent) { MovieId = movie, UserSender = NewId() };
            // The loaders are made once for all five notifications and shared by every
            // GetNotification call below.
            var loaders = Container.Resolve<IBulkLoadersAggregator>().GetLoaders(notifications.Concat(new UserNotificationData[] { noMovie, noUser })).ToList();
            // Builders are registered under the enum name of the type they handle and receive the
            // shared test logger when resolved.
            INotificationResponseBuilder Builder(UserNotificationType type) => Container.Resolve<INotificationResponseBuilder>(type.ToString(), EpisodeNoteTests.Logger);

            foreach (var notification in notifications)
            {
                var response = Builder(notification.Type).GetNotification(notification, loaders);
                // The response class name starts with the type name, so the AdviseMovieTo builder
                // must return a class whose name begins with AdviseMovieTo.
                Assert.StartsWith(notification.Type.ToString(), response.GetType().Name);
                Assert.Equal((parent.Id, user), (response.Id, response.UserId));
                // AdviseMovieTo is paired with AskAdviceForMovie, and every other type is paired
                // with AdviseMovieTo. A builder given data of a foreign type must throw
                // InvalidCastException.
                var other = notification.Type == UserNotificationType.AdviseMovieTo ? UserNotificationType.AskAdviceForMovie : UserNotificationType.AdviseMovieTo;
                Assert.Throws<InvalidCastException>(() => Builder(other).GetNotification(notification, loaders));
                Assert.Throws<ArgumentNullException>(() => Builder(notification.Type).GetNotification(null, loaders));
            }
            Assert.Throws<MovieNotExistException>(() => Builder(UserNotificationType.AdviseMovieTo).GetNotification(noMovie, loaders));
            Assert.Throws<UserNotExistException>(() => Builder(UserNotificationType.AskAdviceForMovie).GetNotification(noUser, loaders));
        }

        [Fact]
        public void NotificationsAreReadNewestFirstByPage()
        {
            var id = EpisodeNoteTests.NewUser();
            var movie = NewMovie();
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(id);
            var ids = new[] { NewId(), NewId(), NewId() };
            // The ages are 2, 0, 1, stored in that order. The notification of age n gets id ids[n]
            // and an UpdatedDate n minutes ago, so newest first means ids[0], ids[1], ids[2].
            user.Notifications = new[] { 2, 0, 1 }.Select(age => (UserNotificationData)new AdviseMovieToUserNotificationData(
                new UserNotificationData { Id = ids[age], UserId = id, UpdatedDate = DateTime.UtcNow.AddMinutes(-age) }) { MovieId = movie, UserSender = id }).ToList();
            // The user is saved back so that the builder reads the notifications from the store.
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
            var builder = Container.Resolve<IUserNotificationResponsesBuilder>(EpisodeNoteTests.Logger);

            // The second argument skips and the third limits. Skipping 1 drops ids[0]; of the 5
            // asked for, only ids[1] and ids[2] remain.
            Assert.Equal(new[] { ids[1], ids[2] }, builder.GetNotifications(id, 1, 5).Select(a => a.Id));
            Assert.Equal(new[] { ids[0] }, builder.GetNotifications(id, 0, 1).Select(a => a.Id));
            // An empty user id raises ArgumentNullException, while a well-formed but unknown id
            // raises UserNotExistException.
            Assert.Throws<ArgumentNullException>(() => builder.GetNotifications("", 0, 1));
            Assert.Throws<UserNotExistException>(() => builder.GetNotifications(NewId(), 0, 1));
        }
    }
}
