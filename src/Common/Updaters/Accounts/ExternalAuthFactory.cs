/*
 * Builds an external authentication record from a provider and that provider's user id, stamped
 * with the local current time.
 */
using System;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Accounts
{
    public class ExternalAuthFactory : IExternalAuthFactory
    {
        public ExternalAuthentication Create(ExternalAuthProvider provider, string id)
        {
            return new ExternalAuthentication
            {
                Id = id,
                Provider = provider,
                CreateDate = DateTime.Now
            };
        }
    }
}
