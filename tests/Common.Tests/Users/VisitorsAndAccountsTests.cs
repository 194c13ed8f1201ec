/*
 * Integration tests for website visitor tracking, account creation through external sign-in
 * providers, and the email and phone validators, resolved from the shared Unity container.
 * Visitors are keyed by an IP string with a GUID suffix and accounts by GUID-based emails, so each
 * run's data stays apart in the shared store. Each test writes through a handler or builder, then
 * reads back through the matching provider and compares several fields at once as a tuple.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Users.WebSiteVisitors;
using Common.Datas;
using Common.Providers.Users;
using Common.Resources;
using Common.SharedObject.Conversations;
using Common.Updaters.Accounts;
using Evrifen.Service.Utilities;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Users
{
    public class VisitorsAndAccountsTests
    {
        [Fact]
        public void VisitorsSessionsAndActionsAreTracked()
        {
            var container = UnityContainerCommon.GetContainer();
            var handler = container.Resolve<IWebSiteVisitorHandler>();
            var provider = container.Resolve<IWebsiteVisitorsProvider>();
            var (ip, otherIp, userId) = ("127.0.0.1#" + Guid.NewGuid(), "127.0.0.2#" + Guid.NewGuid(), ObjectId.GenerateNewId().ToString());

            // The first Build is anonymous and the second passes the user id, after which the
            // visitor reads as that authenticated user.
            handler.Build(ip, "Europe", "France", "Paris", null, true);
            handler.Build(ip, "Europe", "France", "Paris", userId, true);
            handler.Build(otherIp, "Africa", "Tunisia", "Tunis", null, true);
            // Building otherIp again with false leaves it inactive.
            handler.Build(otherIp, "Africa", "Tunisia", "Tunis", null, false);
            handler.TrackAction(ip, userId, "/movie/1", true);
            // Closing then reopening leaves two sessions: the first with an end time, the second
            // still open at MinValue.
            handler.DesactiveSession(ip, userId);
            handler.ActiveSession(ip, userId);
            // An action for an IP never built is not stored and creates no visitor, as the null
            // below shows.
            handler.TrackAction(ip + "unknown", userId, "/movie/2", false);

            var visitor = provider.GetVisitor(ip);
            Assert.Equal(("France", true, userId, true), (visitor.Country, visitor.IsActive, visitor.AuthUserId, visitor.IsAuthUser));
            Assert.Equal(("/movie/1", true), (visitor.TrackedActions.Single().Link, visitor.TrackedActions.Single().IsIFrameSource));
            Assert.Equal(2, visitor.Sessions.Count);
            Assert.NotEqual(DateTime.MinValue, visitor.Sessions[0].SessionFinished);
            Assert.Equal(DateTime.MinValue, visitor.Sessions[1].SessionFinished);
            Assert.Equal(("Tunis", false, false), (provider.GetVisitor(otherIp).Region, provider.GetVisitor(otherIp).IsAuthUser, provider.GetVisitor(otherIp).IsActive));
            Assert.Null(provider.GetVisitor(ip + "unknown"));
            // A null country is refused.
            Assert.Throws<ArgumentNullException>(() => handler.Build(ip, "Europe", null, "Paris", userId, true));
        }

        [Fact]
        public void ExternalAccountsAreCreatedOrJoinedByEmail()
        {
            var container = UnityContainerCommon.GetContainer();
            var builder = container.Resolve<IExternalAuthenticationBuilder>();
            var provider = container.Resolve<IUserProvider>();
            // Once per ExternalAuthProvider value, each with its own external id and email.
            foreach (var kind in Enum.GetValues(typeof(ExternalAuthProvider)).Cast<ExternalAuthProvider>())
            {
                var (externalId, email) = (Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N") + "@mail.test");
                builder.CreateAccount(kind, externalId, "Ada", kind.ToString(), email, new byte[] { 1 }, new byte[] { 2 });
                var user = provider.GetUserByExternalAuthId(kind, externalId);
                // A new account keeps names and email as given, gets the default empty-user photo,
                // and stores the hash and salt bytes.
                Assert.Equal(("Ada", kind.ToString(), email, ImagesResources.UserEmpty, 1, 2), (user.FirstName, user.LastName, user.Email.Email, user.Photo, user.PasswordHash.Single(), user.PasswordSalt.Single()));
                // The account is found by its email as well.
                Assert.Equal(user.Id, provider.GetUserByIdentifier(email).Id);
            }

            var existing = new UserConversations("Bob", "Known", Guid.NewGuid().ToString("N") + "@mail.test", new byte[] { 3 }, new byte[] { 4 }) { Photo = "/bob.png" };
            container.Resolve<IAccountBuilder>().CreateAccount(existing);
            var googleId = Guid.NewGuid().ToString("N");
            // Signing in with the email of an existing account joins that account instead of
            // creating one.
            builder.CreateAccount(ExternalAuthProvider.Google, googleId, "Other", "Name", existing.Email.Email, new byte[] { 5 }, new byte[] { 6 });
            var joined = provider.GetUserByExternalAuthId(ExternalAuthProvider.Google, googleId);
            // The id, name, password hash and photo stay those of the existing account, not the
            // values just passed.
            Assert.Equal((existing.Id, "Bob", (byte)3, "/bob.png"), (joined.Id, joined.FirstName, joined.PasswordHash.Single(), joined.Photo));
            // Creating the same account again throws exactly Exception; Assert.Throws accepts no
            // subclass.
            Assert.Throws<Exception>(() => container.Resolve<IAccountBuilder>().CreateAccount(existing));
        }

        [Fact]
        public void ValidatorsRefuseMalformedEmailsAndPhoneNumbers()
        {
            var email = UnityContainerCommon.GetContainer().Resolve<IValidator>(ValidatorType.Email.ToString());
            var phone = UnityContainerCommon.GetContainer().Resolve<IValidator>(ValidatorType.PhoneNumber.ToString());
            // Padding is tolerated, and a plus tag and a subdomain are accepted.
            Assert.All(new[] { "ada@mail.test", " first.last+tag@sub.mail.fr " }, a => Assert.True(email.IsValid(a)));
            // Refused: null, empty, no @, no dot in the domain, two @, a leading dot, two dots in
            // a row, a domain starting with a hyphen, and a phone number.
            Assert.All(new[] { null, "", "ada", "ada@mail", "ada@@mail.test", ".ada@mail.test", "a..b@mail.test", "ada@-mail.test", "+33612345678" }, a => Assert.False(email.IsValid(a)));
            // French numbers in national form, with +33, or with 0033 plus parentheses and dots.
            Assert.All(new[] { "06 12 34 56 78", "+33 6 12 34 56 78", "0033 (6) 12.34.56.78" }, a => Assert.True(phone.IsValid(a)));
            // Refused: null, empty, too short, a national number starting with 1, too long, a
            // letter, an unbalanced parenthesis, and an email.
            Assert.All(new[] { null, "", "0612", "16 12 34 56 78", "+33 6 12 34 56 78 90 12 34", "06 12 34 56 7a", "(06 12 34 56 78", "ada@mail.test" }, a => Assert.False(phone.IsValid(a)));
        }
    }
}
