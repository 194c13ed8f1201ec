/*
 * Loads a batch of user rankings for activity entries with one provider call, then answers id
 * lookups from that in-memory list. Load must run before either lookup because the list starts as
 * null; Load returns the same instance, so a lookup can follow it directly.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Users.UserRankings;
using Common.Providers.Users;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesUserRankingsBulkLoader:IEnititiesBulkLoader
    {
        private List<UserRanking> _userRankings;
        private readonly IUserRankingsProvider _userRankingsProvider;

        public ActivityEntityType Type
        {
            get { return ActivityEntityType.UserRanking; }
        }
        public ActivitiesUserRankingsBulkLoader()
        {
            _userRankingsProvider=UnityContainerCommon.GetContainer().Resolve<IUserRankingsProvider>();
        }
        public IEnititiesBulkLoader Load(IEnumerable<string> entities)
        {
            // Duplicate ids are dropped before the fetch, and the result replaces any earlier
            // batch.
            _userRankings = _userRankingsProvider.GetUserRankings(entities.Distinct());
            return this;
        }

        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when no loaded ranking matches the id.
            return _userRankings.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is lazy, and each loaded ranking is checked against every requested id
            // on each enumeration.
            return _userRankings.Where(a => entities.Any(b => a.Id == b));
        }
    }
}
