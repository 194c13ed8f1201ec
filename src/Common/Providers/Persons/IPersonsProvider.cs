/*
 * Person lookups by a url collection, link, id, id sequence or all at once; GetPersonInText
 * returns PersonBase items, not full Person objects.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;

namespace Common.Providers.Persons
{
    public interface IPersonsProvider
    {
        List<Person> GetPersons(ICollection<string> urls);

        List<PersonBase> GetPersonInText(string text);

        Person GetPersonByLink(string link);

        Person GetPersonById(string personId);

        List<Person> GetAllPersons();

        List<Person> GetPersonsByIds(IEnumerable<string> ids);
    }
}
