// Stand-in for Microsoft.AspNet.Identity.IIdentityMessageService (package Microsoft.AspNet.Identity.Core, .NET Framework only, not served here).
// Only the member this project uses.
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    /// <summary>
    /// A service that sends an <see cref="IdentityMessage"/> (email, sms...)
    /// </summary>
    public interface IIdentityMessageService
    {
        /// <summary>
        /// To send a message
        /// </summary>
        /// <param name="message">The message</param>
        Task SendAsync(IdentityMessage message);
    }
}
