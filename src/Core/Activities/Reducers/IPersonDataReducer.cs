/*
 * Contract that takes a Person and returns a Person.
 */
using Common.SharedObject.Persons;

namespace Common.Core.Activities.Reducers
{
    public interface IPersonDataReducer
    {
        Person GetPerson(Person person);
    }
}
