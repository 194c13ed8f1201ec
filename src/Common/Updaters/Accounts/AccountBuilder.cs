/*
 * Persists a brand-new user through the shared Mongo context. It rejects a null user, and a user
 * that already has an id.
 */
using System;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Accounts
{
    public class AccountBuilder : IAccountBuilder
    {
        public void CreateAccount(UserConversations user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // A user that already has an id is treated as existing; the caller must update such a
            // user instead of creating it.
            if (!Utility.IsNullOrEmpty(user.Id))
            {
                throw new Exception("user's id must be null before creating");
            }

            MongoContext.Instance.UserConversationFactory.Add(user);
        }
    }
}
