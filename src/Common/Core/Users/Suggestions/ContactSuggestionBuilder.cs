/*
 * Returns one page of suggested contacts for a user. The provider's suggestions are paged, with
 * start as the number skipped and offset as the page size, and each is then mapped to its user.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Suggestions
{
    public class ContactSuggestionBuilder : IContactSuggestionBuilder
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public ContactSuggestionBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region IContactSuggestionBuilder

        public IEnumerable<UserConversations> Suggest(string userId, int start, int offset)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException(nameof(userId));

            // ToList builds the page inside this call, so the provider's sequence is enumerated
            // once; start 20 with offset 10 yields suggestions 21 to 30.
            return _container.Resolve<IContactSuggestionProvider>().Suggest(userId)
                .Skip(start)
                .Take(offset)
                .Select(a => a.GetUser())
                .ToList();
        }

        #endregion
    }
}
