// Stand-in for Microsoft.AspNet.Identity.IdentityMessage (package Microsoft.AspNet.Identity.Core, .NET Framework only, not served here).
// Only the members this project uses: the destination, the subject and the body of a message to send.
namespace Microsoft.AspNet.Identity
{
    /// <summary>
    /// A message to send (an email) through an <see cref="IIdentityMessageService"/>
    /// </summary>
    public class IdentityMessage
    {
        /// <summary>
        /// Where the message goes (an email address)
        /// </summary>
        public virtual string Destination { get; set; }

        /// <summary>
        /// The subject of the message
        /// </summary>
        public virtual string Subject { get; set; }

        /// <summary>
        /// The body of the message
        /// </summary>
        public virtual string Body { get; set; }
    }
}
