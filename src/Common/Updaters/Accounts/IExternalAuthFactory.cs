/*
 * Creates an ExternalAuthentication from a provider and an external id.
 */
using Common.SharedObject.Conversations;

namespace Common.Updaters.Accounts
{
    public interface IExternalAuthFactory
    {
        ExternalAuthentication Create(ExternalAuthProvider provider, string id);
    }
}
