// Stand-in for SendGrid.Web, the Web API transport of the old SendGrid v6 client (package "Sendgrid" 6.x, not served here, and
// SendGrid's servers can't be reached). Only the members this project calls. DeliverAsync does not send anything over the network:
// it writes each message as one JSON file (To, Bcc, From, Subject, Text, Html) into the folder named by the appSettings key
// "mail-drop-location" (created when missing), so that a test or a person can read what was sent.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SendGrid
{
    /// <summary>
    /// The transport that delivers a <see cref="SendGridMessage"/>
    /// </summary>
    public class Web
    {
        /// <summary>
        /// The appSettings key of the folder the messages are written into
        /// </summary>
        public const string MailDropLocationKey = "mail-drop-location";

        private readonly NetworkCredential _credentials;

        /// <summary>
        /// To initialize the transport with the account credentials
        /// </summary>
        /// <param name="credentials">The account user name and password</param>
        public Web(NetworkCredential credentials)
        {
            _credentials = credentials;
        }

        /// <summary>
        /// To deliver a message: written as one JSON file into the mail drop folder
        /// </summary>
        /// <param name="message">The message</param>
        public async Task DeliverAsync(SendGridMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            if (!message.To.Any())
            {
                throw new ArgumentException("the message has no recipient", nameof(message));
            }
            var folder = ConfigurationManager.AppSettings[MailDropLocationKey];
            if (string.IsNullOrWhiteSpace(folder))
            {
                throw new ConfigurationErrorsException($"appSettings key '{MailDropLocationKey}' (folder of the delivered emails) is not set");
            }
            Directory.CreateDirectory(folder);
            var content = JsonConvert.SerializeObject(new
            {
                To = message.To.Select(a => a.ToString()).ToArray(),
                Bcc = message.Bcc.Select(a => a.ToString()).ToArray(),
                From = message.From?.ToString(),
                message.Subject,
                message.Text,
                message.Html,
                Date = DateTime.UtcNow
            }, Formatting.Indented);
            var fileName = $"{DateTime.UtcNow:yyyyMMddHHmmssfffffff}-{Guid.NewGuid():N}.json";
            using (var writer = new StreamWriter(Path.Combine(folder, fileName), false, new System.Text.UTF8Encoding(false)))
            {
                await writer.WriteAsync(content);
            }
        }
    }
}
