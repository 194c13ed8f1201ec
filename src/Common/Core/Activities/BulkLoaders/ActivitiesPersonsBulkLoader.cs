/*
 * Loads a batch of persons for activity entries in one provider call, then serves single and
 * multiple lookups from that cached list. Load must be called before either lookup, since the list
 * is null until then; Load returns the same instance for chaining.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Providers.Persons;
using Common.SharedObject.Persons;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class ActivitiesPersonsBulkLoader:IEnititiesBulkLoader
    {
        private readonly IPersonsProvider _personsProvider;
        private List<Person> _persons; 

        public ActivitiesPersonsBulkLoader()
        {
            _personsProvider=UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();
        }

        public ActivityEntityType Type
        {
            get { return ActivityEntityType.Person; }
        }

        public IEnititiesBulkLoader Load(IEnumerable<string> personIds)
        {
            // Ids are deduplicated and turned into a list before the provider call, and a new Load
            // replaces the earlier batch.
            _persons = _personsProvider.GetPersonsByIds(personIds.Distinct().ToList());
            return this;
        }
        public IActivityEntityItem GetEntityItem(string entityId)
        {
            // Returns null when no loaded person has this id.
            return _persons.Find(a => a.Id == entityId);
        }

        public IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities)
        {
            // This filter is deferred, so the ids are compared against every loaded person each
            // time the result is enumerated.
            return _persons.Where(a => entities.Any(b => a.Id == b));
        }
    }
}
