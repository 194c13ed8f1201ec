/*
 * Loads a batch of user posts for activity entries in one provider call, then resolves posts by id
 * from that cached list. Load must be called before the lookups, since the list is null until
 * then; Load returns the same instance so calls can chain.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Users.UserPosts.Models;
using Common.Providers.Users;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesUserPostsBulkLoader : IEnititiesBulkLoader
    {
        private List<UserPost> _userPosts;
        private readonly IUserPostsProvider _userPostsProvider;

        public ActivityEntityType Type
        {
            get { return ActivityEntityType.UserPost; }
        }
        public ActivitiesUserPostsBulkLoader()
        {
            _userPostsProvider=UnityContainerCommon.GetContainer().Resolve<IUserPostsProvider>();
        }
        public IEnititiesBulkLoader Load(IEnumerable<string> entities)
        {
            // Ids are deduplicated first, and every call replaces the previously loaded posts.
            _userPosts = _userPostsProvider.GetUserPosts(entities.Distinct());
            return this;
        }

        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when the id was not part of the loaded batch.
            return _userPosts.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is deferred: each enumeration compares every loaded post with the
            // requested ids.
            return _userPosts.Where(a => entities.Any(b => a.Id == b));
        }
    }
}
