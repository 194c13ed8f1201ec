/*
 * Builds outgoing emails and passes them to a sender backed by SendGrid. EmailManager is a single
 * shared instance that holds one EmailService. Each public method fills an IdentityMessage with a
 * destination and a subject. Most of them also load an HTML template from the folder named by the
 * email-templates-location app setting, replace its {token} placeholders and await
 * EmailService.SendAsync. EmailService copies the IdentityMessage into a SendGridMessage, adds a
 * fixed Bcc and sender, and delivers it through SendGrid's web transport. Templates are loaded
 * again on every call, so a changed template file is used for the next email sent.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Microsoft.AspNet.Identity;

namespace Common.Email.Service
{
    public class EmailManager
    {

        private readonly EmailService _emailService;
        /// <summary>
        /// Created once, the first time the type is used. Because the constructor is private, every
        /// caller shares this one instance and its single EmailService.
        /// </summary>
        public static EmailManager Instance { get; } = new EmailManager();
        private EmailManager()
        {
            _emailService = new EmailService();
        }

        /// <summary>
        /// Builds the message synchronously, reading the template from disk, and then starts
        /// sending without awaiting the task. The method therefore returns before delivery
        /// finishes, and errors raised while sending never reach the caller.
        /// </summary>
        public void SendWelcomeEmail(string email, string username)
        {
            var welcomeMessage = GetWelcomeMessage(email, username);
            _emailService?.SendAsync(welcomeMessage);
        }

        /// <summary>
        /// Sends the subject and body exactly as given, with no template and no HTML encoding.
        /// </summary>
        public async System.Threading.Tasks.Task SendEmail(string destination, string subject, string body)
        {
            var message = new IdentityMessage()
            {
                Destination = destination,
                Subject = subject,
                Body = body
            };
            await _emailService.SendAsync(message);
        }
        /// <summary>
        /// Mails the exception text to the given address under the fixed subject "Exception".
        /// </summary>
        public async System.Threading.Tasks.Task SendException(string email, string exception)
        {
            var message = new IdentityMessage()
            {
                Destination = email,
                Subject = "Exception",
                Body = exception
            };
            await _emailService.SendAsync(message);
        }




        /// <summary>
        /// Reads user.Email.Email, so user and its Email must not be null. If the template download
        /// fails, it throws before anything is sent.
        /// </summary>
        public async System.Threading.Tasks.Task SendBotActivateEmailMessage(UserConversations user)
        {
            var message = new IdentityMessage
            {
                Destination = user.Email.Email,
                Subject = $"{user.GetName()}: Activer votre email\u200F"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/welcome.html");
                // String.Replace substitutes every occurrence of the token and leaves the body
                // unchanged when the token is absent.
                message.Body = message.Body.Replace("{userid}", user.Id);
            }
            await _emailService.SendAsync(message);
        }

        public async System.Threading.Tasks.Task SendClientSiteWelcomeEmailMessage(UserConversations user)
        {
            var message = new IdentityMessage
            {
                Destination = user.Email.Email,
                Subject = "Bienvenue dans Torretor.com"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/torretor.welcome.html");
                // The display name is HTML-encoded because the body is sent as HTML. The id and
                // the code are inserted as they are.
                message.Body = message.Body.Replace("{username}", WebUtility.HtmlEncode(user.GetName()));
                message.Body = message.Body.Replace("{userid}", user.Id);
                // If ActivateAccountCode is null, String.Replace with a null new value deletes
                // every {code} token. A template containing "?code={code}" then comes out as
                // "?code=".
                message.Body = message.Body.Replace("{code}", user.ActivateAccountCode);
            }
            await _emailService.SendAsync(message);
        }

        public async System.Threading.Tasks.Task SendClientSiteActivateEmailMessage(UserConversations user)
        {
            var message = new IdentityMessage
            {
                Destination = user.Email.Email,
                Subject = $"{user.GetName()}: Activer votre email\u200F - Torretor.com"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/torretor.activate.email.html");
                message.Body = message.Body.Replace("{userid}", user.Id);
                message.Body = message.Body.Replace("{code}", user.ActivateAccountCode);
            }
            await _emailService.SendAsync(message);
        }

        /// <summary>
        /// Forwards a message the caller built itself, with no template and no checks.
        /// </summary>
        public async System.Threading.Tasks.Task Send(IdentityMessage message)
        {
            await _emailService.SendAsync(message);
        }

        /// <summary>
        /// Sent to contactEmail rather than to the user's own address. The user only supplies the
        /// inviter's id and name for the template.
        /// </summary>
        public async System.Threading.Tasks.Task SendClientSiteInviteEmailMessage(UserConversations user, string contactEmail)
        {
            var message = new IdentityMessage
            {
                Destination = contactEmail,
                Subject = $"{user.GetName()} vous invite à rejoindre Torretor.com"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/torretor.invite.contact.html");
                message.Body = message.Body.Replace("{userid}", user.Id);
                message.Body = message.Body.Replace("{username}", WebUtility.HtmlEncode(user.GetName()));
            }
            await _emailService.SendAsync(message);
        }

        /// <summary>
        /// The message goes to the followed user, while {userid} and {username} describe the
        /// follower, user.
        /// </summary>
        public async System.Threading.Tasks.Task SendClientSiteFollowedEmailMessage(UserConversations user, UserConversations followedUser)
        {
            var message = new IdentityMessage
            {
                Destination = followedUser.Email.Email,
                Subject = $"{user.GetName()} vous suit sur Torretor.com"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/torretor.follow.user.html");
                message.Body = message.Body.Replace("{userid}", user.Id);
                message.Body = message.Body.Replace("{username}", WebUtility.HtmlEncode(user.GetName()));
            }
            await _emailService.SendAsync(message);
        }

        /// <summary>
        /// Checks its input before building anything, so a null user or an empty reset code throws
        /// before any template download.
        /// </summary>
        public async System.Threading.Tasks.Task SendResetPasswordEmailMessage(UserConversations user)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            if (Utility.IsNullOrEmpty(user.ResetPasswordCode))
                throw new Exception($"{nameof(user.ResetPasswordCode)} must be provied.");

            var message = new IdentityMessage
            {
                Destination = user.Email.Email,
                Subject = $"{user.GetName()}: réinitialiser votre mot de passe - Torretor.com"
            };
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/torretor.reset.password.email.html");
                message.Body = message.Body.Replace("{userid}", user.Id);
                message.Body = message.Body.Replace("{code}", user.ResetPasswordCode);
            }
            await _emailService.SendAsync(message);
        }

        /// <summary>
        /// Reads the template with File.ReadAllText, so here the setting must resolve to a
        /// file-system path. The other methods fetch their templates through WebClient instead.
        /// </summary>
        private static IdentityMessage GetWelcomeMessage(string email, string username)
        {
            var welcomeEmailMessage = new IdentityMessage
            {
                Destination = email,
                Subject = $"{username}, Welcome to Evrifen"
            };

            var emailBody =
              File.ReadAllText(
                $"{ConfigurationManager.AppSettings["email-templates-location"]}/welcometobelnevan.html");

            emailBody = emailBody.Replace("{username}", WebUtility.HtmlEncode(username));
            welcomeEmailMessage.Body = emailBody;

            return welcomeEmailMessage;
        }


        public async System.Threading.Tasks.Task SendInviteEmailMessage(UserConversations user, string email)
        {
            var message = new IdentityMessage
            {
                Destination = email
            };
            // Utility.GetUserNameOfEmail derives a greeting name from the recipient's address.
            // That name is used in both the subject and the {username} token.
            var name = Utility.GetUserNameOfEmail(email);
            message.Subject = $"{name}: {user.GetName()} vous invite à rejoindre Evrifen\u200F";
            using (WebClient client = new WebClient())
            {
                message.Body = client.DownloadString($"{ConfigurationManager.AppSettings["email-templates-location"]}/invitation.html");
                message.Body = message.Body.Replace("{invite_username}", WebUtility.HtmlEncode(user.GetName()));
                message.Body = message.Body.Replace("{invite_useremail}", WebUtility.HtmlEncode(user.GetName()));
                message.Body = message.Body.Replace("{username}", WebUtility.HtmlEncode(name));
            }
            await _emailService.SendAsync(message);
        }
    }

    /// <summary>
    /// Implements ASP.NET Identity's IIdentityMessageService, so Identity can also use this class
    /// as its email sender.
    /// </summary>
    public class EmailService : IIdentityMessageService
    {
        public async System.Threading.Tasks.Task SendAsync(IdentityMessage message)
        {

            await configSendGridasync(message);
        }

        /// <summary>
        /// Every call builds a new SendGrid message, credentials and web transport. Nothing is kept
        /// between sends.
        /// </summary>
        private async System.Threading.Tasks.Task configSendGridasync(IdentityMessage message)
        {

            var myMessage = new SendGrid.SendGridMessage();
            // Only Destination becomes a To address. Every message also gets the same Bcc address
            // and the same From address with the display name set below.
            myMessage.AddTo(message.Destination);
            myMessage.AddBcc("contact@mail.example");
            myMessage.From = new System.Net.Mail.MailAddress(
                "noreply@mail.example", "Evrifen");

            myMessage.Subject = message.Subject;
            myMessage.Text = message.Body;
            // The same string is used for both the Text and the Html parts, so clients that show
            // plain text display the raw HTML markup.
            myMessage.Html = message.Body;
            var credentials = new NetworkCredential(
                "SENDGRID_USERNAME",
                "SENDGRID_PASSWORD");

            // Create a Web transport for sending email.
            var transportWeb = new SendGrid.Web(credentials);

            // Send the email.
            if (transportWeb != null)
            {
                // Because DeliverAsync is awaited, SendGrid failures propagate to whoever awaits
                // SendAsync. That covers every EmailManager method except SendWelcomeEmail.
                await transportWeb.DeliverAsync(myMessage);
            }
            else
            {
                System.Diagnostics.Trace.TraceError("Failed to create Web transport.");
                await System.Threading.Tasks.Task.FromResult(0);
            }
        }
    }
}
