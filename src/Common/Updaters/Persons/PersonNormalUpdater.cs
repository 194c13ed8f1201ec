/*
 * Writes a person as given: a non-empty Id updates the stored record, and an empty Id adds it as
 * new. Unlike the batch updater, it neither merges onto the stored copy nor builds a search entry.
 */
using System;
using Common.Datas;
using Common.SharedObject.Persons;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Persons
{
    public class PersonNormalUpdater:EntityUpdater,IPersonUpdater
    {
        public void Update(Person person)
        {
            if (person == null) throw new ArgumentNullException(nameof(person));

            if (!Utility.IsNullOrEmpty(person.Id))
            {
                MongoContext.Instance.PersonFactory.Update(person);
            }
            else
            {
                MongoContext.Instance.PersonFactory.AddPerson(person);
            }
        }
    }
}
