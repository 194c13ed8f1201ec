/*
 * Loads a batch of series for activity entries in one provider call, then answers lookups from
 * that in-memory list. Load has to run before any lookup because the list starts out null; it
 * returns the same instance so calls can chain.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Providers._Series;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesSeriesBulkLoader:IEnititiesBulkLoader
    {
        private readonly ISeriesProvider _seriesProvider;
        private List<Series> _series;

        public ActivitiesSeriesBulkLoader()
        {
            _seriesProvider=UnityContainerCommon.GetContainer().Resolve<ISeriesProvider>();
        }

        public ActivityEntityType Type
        {
            get { return ActivityEntityType.Series; }
        }
        public IEnititiesBulkLoader Load(IEnumerable<string> seriesIds)
        {
            // Duplicate ids are removed before fetching, and the new batch overwrites any earlier
            // one.
            _series = _seriesProvider.GetSeriesListByIds(seriesIds.Distinct());
            return this;
        }
        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when the id is not among the loaded series.
            return _series.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is evaluated lazily, and each loaded series is checked against the whole
            // id sequence.
            return _series.Where(a => entities.Any(b => a.Id == b));
        }
    }
}
