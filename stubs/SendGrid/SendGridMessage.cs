// Stand-in for SendGrid.SendGridMessage of the old SendGrid v6 client (package "Sendgrid" 6.x, not served here: only 9.x is, with
// another API). Only the members this project calls; the message is handed to SendGrid.Web, which drops it into a folder.
using System.Collections.Generic;
using System.Net.Mail;

namespace SendGrid
{
    /// <summary>
    /// An email to deliver through <see cref="Web"/>
    /// </summary>
    public class SendGridMessage
    {
        #region Attributes

        private readonly List<MailAddress> _to = new List<MailAddress>();

        private readonly List<MailAddress> _bcc = new List<MailAddress>();

        #endregion

        #region Properties

        /// <summary>
        /// The sender
        /// </summary>
        public MailAddress From { get; set; }

        /// <summary>
        /// The recipients
        /// </summary>
        public MailAddress[] To => _to.ToArray();

        /// <summary>
        /// The hidden recipients
        /// </summary>
        public MailAddress[] Bcc => _bcc.ToArray();

        /// <summary>
        /// The subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// The plain text body
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The html body
        /// </summary>
        public string Html { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// To add a recipient
        /// </summary>
        /// <param name="address">An email address ("name &lt;email&gt;" or "email")</param>
        public void AddTo(string address)
        {
            _to.Add(new MailAddress(address));
        }

        /// <summary>
        /// To add a hidden recipient
        /// </summary>
        /// <param name="address">An email address</param>
        public void AddBcc(string address)
        {
            _bcc.Add(new MailAddress(address));
        }

        #endregion
    }
}
