/*
 * Copy takes a memory Person first, then a database Person.
 */
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    public interface IPersonDataCopier
    {
        void Copy(Person memoryPerson, Person databasePerson);
    }
}
