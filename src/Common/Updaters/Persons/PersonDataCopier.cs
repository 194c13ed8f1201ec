/*
 * Copies the writable public properties of an in-memory person onto the stored one by reflection,
 * so the stored object ends up holding the incoming values.
 */
using System;
using System.Linq;
using Common.SharedObject.Persons;
using Common.Updaters._Series;

namespace Common.Updaters.Persons
{
    public class PersonDataCopier:DataCopier,IPersonDataCopier
    {
        public void Copy(Person memoryPerson, Person databasePerson)
        {
            if (memoryPerson == null) throw new ArgumentNullException(nameof(memoryPerson));

            if (databasePerson == null) throw new ArgumentNullException(nameof(databasePerson));

            // When the Ids differ, the call returns silently instead of raising an error.
            if (memoryPerson.Id != databasePerson.Id) return;

            foreach (var properties in memoryPerson.GetType().GetProperties())
            {
                // Properties whose type is in IgnoredTypeList keep the stored person's value, and
                // properties without a setter are skipped.
                if (IgnoredTypeList.GetList().Contains(properties.PropertyType)) continue;

                if(!properties.CanWrite) continue;

                databasePerson.GetType().GetProperty(properties.Name)?.SetValue(databasePerson, properties.GetValue(memoryPerson, null), null);
            }
        }
    }
}
