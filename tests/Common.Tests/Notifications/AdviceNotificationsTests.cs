/*
 * Integration tests for the advice and feedback flows: advising a movie, asking for advice and
 * answering it, and sending feedback mail. Each flow is checked through the users' notifications,
 * the contacts stored on the users and the mails produced. Mails are read back as JSON files from
 * the drop folder named in the app settings, and polled for because sending completes after the
 * call returns. Each test creates its own users and movie with random tags, so its mails and
 * records are told apart from those of other tests and runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Containers;
using Common.Core.Users.AdviseTos;
using Common.Core.Users.AskAdvices;
using Common.Core.Users.Feedback;
using Common.Core.Users.Notifications;
using Common.Core.Users.Notifications.Providers;
using Common.Core.Users.Notifications.ResponseBuilders;
using Common.Core.Users.Notifications.ResponseModels;
using Common.Core.Users.ResponseAskAdvices;
using Common.Datas;
using Common.Email.Service;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations.Contacts;
using Common.Updaters.Users;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Notifications
{
    public class AdviceNotificationsTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();

        /// <summary>
        /// Creates an account with a unique name and email and returns its id; the email is handed
        /// out so that tests can find the mails sent to it or ask a user by address.
        /// </summary>
        private static string NewUser(out string email)
        {
            var tag = Guid.NewGuid().ToString("N");
            email = tag + "@mail.test";
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", email, new byte[] { 1 }, new byte[] { 2 });
        }

        private static Cinema NewMovie()
        {
            var tag = Guid.NewGuid().ToString("N");
            // A fixed release date lets the formatted date in the mail be asserted, and the tagged
            // synopsis makes its presence in the mail unique.
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "M" + tag, Link = "/movie/" + tag, Synopsis = "S" + tag, ReleaseDate = new DateTime(2017, 5, 3, 12, 0, 0) };
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// First page of at most ten notifications (arguments 0, 10), resolved with a logger
        /// constructor override.
        /// </summary>
        private static List<UserNotificationResponse> Notifications(string userId) =>
            Container.Resolve<IUserNotificationResponsesBuilder>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger())).GetNotifications(userId, 0, 10);

        private static string Name(string userId) => Container.Resolve<IUserProvider>().GetUserByIdentifier(userId).Name;

        /// <summary>The mail sent to this address (EmailManager sends after the call returns: waits for the file)</summary>
        private static JObject Mail(string to, Func<JObject, bool> match = null)
        {
            var folder = ConfigurationManager.AppSettings["mail-drop-location"];
            // Polls every 100 ms for up to 10 seconds; a file matches when its To list holds the
            // address and the optional predicate accepts it. Older files in the folder are scanned
            // too, which is why each test uses its own addresses and texts. Throws when nothing
            // matches in time.
            for (var watch = Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromSeconds(10); Thread.Sleep(100))
            {
                var mail = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, "*.json").Select(a => JObject.Parse(File.ReadAllText(a))).FirstOrDefault(a => a["To"].Any(t => t.ToString() == to) && (match == null || match(a)))
                    : null;
                if (mail != null)
                    return mail;
            }
            throw new Exception("no mail to " + to);
        }

        /// <summary>
        /// The receiver is named by user id, the outsider by an address with no account and the
        /// member by the address of his account. The member is recorded by his user id like the
        /// receiver, with the movie in sent state, while the outsider is kept by email. The
        /// receiver gets one notification, which SetAsViewNotifications marks as seen.
        /// </summary>
        [Fact]
        public void AdviseMovieToNotifiesUsersMailsAddressesAndNotificationsAreSeen()
        {
            var sender = NewUser(out _);
            var receiver = NewUser(out var receiverEmail);
            var outsider = Guid.NewGuid().ToString("N") + "@outside.test";
            var member = NewUser(out var memberEmail);
            var movie = NewMovie();

            Container.Resolve<IAdviseMovieToBuilder>().Build(sender, new AdviseMovieToRequest { EntityId = movie.Id, Users = { receiver }, Emails = { outsider, memberEmail } });

            var notification = Assert.IsType<AdviseMovieToUserNotificationResponse>(Notifications(receiver).Single());
            Assert.Equal(sender, notification.UserSender.Id);
            Assert.Equal(movie.Id, notification.Movie.Id);
            var proposed = Container.Resolve<IUserProvider>().GetUserByIdentifier(sender).Contacts.ProposedItems;
            Assert.Equal(UserPropagatedItemState.sent, proposed.Single(a => a.UserId == receiver).MoviesShared.Single(a => a.Id == movie.Id).State);
            Assert.Contains(proposed, a => a.Email == outsider);
            Assert.Equal(UserPropagatedItemState.sent, proposed.Single(a => a.UserId == member).MoviesShared.Single(a => a.Id == movie.Id).State);
            // The receiver and the outside address both get a mail whose subject names the sender
            // and the movie. Its body holds the movie link followed by the release date, day
            // first, plus the synopsis, and no double-brace marker is left in it.
            foreach (var to in new[] { receiverEmail, outsider })
            {
                var mail = Mail(to);
                Assert.Equal($"{Name(sender)} vous suggère le film {movie.Name}", mail["Subject"].ToString());
                Assert.Contains($"{movie.Name}</a> (03/05/2017)", mail["Html"].ToString());
                Assert.Contains(movie.Synopsis, mail["Html"].ToString());
                Assert.DoesNotContain("{{", mail["Html"].ToString());
            }

            Assert.Equal(1, Container.Resolve<IUserNotificationProvider>().GetNoViewNotificationsCount(receiver));
            Container.Resolve<IUserNotificationsUpdater>().SetAsViewNotifications(receiver);
            Assert.Equal(0, Container.Resolve<IUserNotificationProvider>().GetNoViewNotificationsCount(receiver));
            Assert.True(Notifications(receiver).Single().View);
        }

        /// <summary>
        /// Asking gives the responder a notification and a mail with a recommend link that carries
        /// the asker and movie ids. Answering removes the responder's notification and gives the
        /// asker one with the answer type. It also empties the movie list of the responder's entry
        /// in the asker's AskAdviceItems.
        /// </summary>
        [Fact]
        public void AskedAdviceIsAnsweredWithANotificationAndAMail()
        {
            var asker = NewUser(out var askerEmail);
            var responder = NewUser(out var responderEmail);
            var member = NewUser(out var memberEmail);
            var movie = NewMovie();

            Container.Resolve<IAskAdviceForMovieBuilder>().Build(asker, new AskAdviceRequest { EntityId = movie.Id, Users = { responder }, Emails = { memberEmail } });

            var asked = Assert.IsType<AskAdviceForMovieUserNotificationResponse>(Notifications(responder).Single());
            Assert.Equal(asker, asked.UserSender.Id);
            var askMail = Mail(responderEmail);
            Assert.Equal($"{Name(asker)} demande votre avis sur un film", askMail["Subject"].ToString());
            Assert.Contains($"askadviceresponse/{asker}/{movie.Id}/recommend", askMail["Html"].ToString());

            Container.Resolve<IResponseForMovieAdviceAskingBuilder>().Build(responder, asker, movie.Id, ResponseForMovieAdviceAskingType.NoRecommend);

            Assert.Empty(Notifications(responder));
            var answer = Assert.IsType<ResponseForMovieAdviceAskingNotificationResponse>(Notifications(asker).Single());
            Assert.Equal(responder, answer.UserResponder.Id);
            Assert.Equal(ResponseForMovieAdviceAskingType.NoRecommend, answer.ResponseType);
            Assert.Empty(Container.Resolve<IUserProvider>().GetUserByIdentifier(asker).Contacts.AskAdviceItems.Single(a => a.UserId == responder).MoviesShared);
            var answerMail = Mail(askerEmail);
            Assert.StartsWith(Name(responder), answerMail["Subject"].ToString());
            Assert.EndsWith(" ne vous recommande pas le film  " + movie.Name, answerMail["Subject"].ToString());
            Assert.Contains($"{Name(responder)}</a> ne vous recommande pas le film :", answerMail["Html"].ToString());
            // a user asked by the address of his account answers as well
            Container.Resolve<IResponseForMovieAdviceAskingBuilder>().Build(member, asker, movie.Id, ResponseForMovieAdviceAskingType.Recommend);
            // His entry in the asker's AskAdviceItems is found by his user id, not by the address
            // he was asked by.
            Assert.Empty(Container.Resolve<IUserProvider>().GetUserByIdentifier(asker).Contacts.AskAdviceItems.Single(a => a.UserId == member).MoviesShared);
        }

        /// <summary>
        /// Feedback from a known user id names the user and the id in the subject; from any other
        /// string, that string goes into the subject as is. Mails are matched by their body because
        /// every feedback mail goes to the same recipient.
        /// </summary>
        [Fact]
        public void FeedbackMailNamesTheUserOrTheIdentifier()
        {
            var user = NewUser(out _);
            var text = "feedback " + Guid.NewGuid().ToString("N");

            Container.Resolve<IFeedbackMailSender>().SendEmail(user, text);

            var mail = Mail("feedback-admin@mailbox.example", a => a["Html"].ToString() == text);
            Assert.Equal($"Lacritico : Feedback venant de l'utilisateur {Name(user)} ({user})", mail["Subject"].ToString());

            Container.Resolve<IFeedbackMailSender>().SendEmail("visitor@mail.test", text + "v");
            Assert.Equal("Lacritico : Feedback venant visitor@mail.test", Mail("feedback-admin@mailbox.example", a => a["Html"].ToString() == text + "v")["Subject"].ToString());
        }

        /// <summary>
        /// Empty feedback text throws ArgumentNullException, and the reset password mail for this
        /// user throws the base Exception (ThrowsAsync checks the exact type). Unknown movie ids
        /// throw MovieNotExistException in the three advice builders, and unknown user ids throw
        /// UserNotExistException. None of these calls leaves a notification for the other user.
        /// </summary>
        [Fact]
        public async Task RefusalsOfEmptyTextUnknownMovieAndUnknownUser()
        {
            var user = NewUser(out _);
            var other = NewUser(out _);
            var unknown = ObjectId.GenerateNewId().ToString();
            var movie = NewMovie();

            Assert.Throws<ArgumentNullException>(() => Container.Resolve<IFeedbackMailSender>().SendEmail(user, ""));
            await Assert.ThrowsAsync<Exception>(() => EmailManager.Instance.SendResetPasswordEmailMessage(Container.Resolve<IUserProvider>().GetUserByIdentifier(user)));
            Assert.Throws<MovieNotExistException>(() => Container.Resolve<IAdviseMovieToBuilder>().Build(user, new AdviseMovieToRequest { EntityId = unknown, Users = { other } }));
            Assert.Throws<MovieNotExistException>(() => Container.Resolve<IAskAdviceForMovieBuilder>().Build(user, new AskAdviceRequest { EntityId = unknown, Users = { other } }));
            Assert.Throws<MovieNotExistException>(() => Container.Resolve<IResponseForMovieAdviceAskingBuilder>().Build(other, user, unknown, ResponseForMovieAdviceAskingType.Recommend));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IAskAdviceForMovieBuilder>().Build(unknown, new AskAdviceRequest { EntityId = movie.Id }));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IUserNotificationProvider>().GetNoViewNotificationsCount(unknown));
            Assert.Empty(Notifications(other));
        }
    }
}
