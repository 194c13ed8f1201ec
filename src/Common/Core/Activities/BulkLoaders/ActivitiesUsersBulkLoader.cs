/*
 * Loads a batch of users for activity entries in one provider call, then answers lookups from that
 * cached list. Load must be called before the lookups, because the list is null until then; Load
 * returns the same instance for chaining.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesUsersBulkLoader:IEnititiesBulkLoader
    {
        private readonly IUserProvider _userProvider;
        private List<UserConversations> _users;
        public ActivitiesUsersBulkLoader()
        {
            
            _userProvider=UnityContainerCommon.GetContainer().Resolve<IUserProvider>();
        }

        public ActivityEntityType Type
        {
            get { return ActivityEntityType.User; }
        }
        public IEnititiesBulkLoader Load(IEnumerable<string> userids)
        {
            // The ids are deduplicated, and the provider's result is copied into a list so that
            // Find can be used on it; each call replaces the earlier batch.
            _users = _userProvider.GetUsers(userids.Distinct()).ToList();
            return this;
        }

        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when the id was not loaded.
            return _users.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is deferred and scans the requested ids once for every loaded user.
            return _users.Where(a => entities.Any(b => a.Id == b));
        }

    }
}
