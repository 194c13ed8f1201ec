/*
 * Saves a person either as a new record or by merging it onto the stored copy, then builds its
 * search entry.
 */
using System;
using Common.Core.Search.Cache.Models;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.Persons;
using Common.SharedObject.Persons;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Persons
{
    public class PersonBatchUpdater:EntityUpdater,IPersonUpdater
    {
        public void Update(Person person)
        {
            if (person == null) throw new ArgumentNullException(nameof(person));

            // An empty Id marks a new person, which is added exactly as given.
            if (Utility.IsNullOrEmpty(person.Id))
            {
                MongoContext.Instance.PersonFactory.AddPerson(person);
            }
            else
            {
                // For an existing Id, the stored person is loaded and overwritten property by
                // property from the incoming one through IPersonDataCopier, and that stored object
                // is the one written. An unknown Id throws PersonNotExistException.
                var existingPerson = Container.Resolve<IPersonsProvider>().GetPersonById(person.Id);

                if (existingPerson == null) throw new PersonNotExistException(person.Id);

                Container.Resolve<IPersonDataCopier>().Copy(person,existingPerson);

                MongoContext.Instance.PersonFactory.Update(existingPerson);
            }

            // The search entry is built from the incoming person in both branches, not from the
            // merged stored copy.
            Container.Resolve<Core.Search.Cache.Models.ISearchedEntityBuilder>().Build(person, SearchedEntityType.Person);
        }
    }
}
