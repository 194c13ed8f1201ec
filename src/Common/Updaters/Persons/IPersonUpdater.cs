/*
 * Single Update method taking a Person.
 */
using Common.SharedObject.Persons;

namespace Common.Updaters.Persons
{
    public interface IPersonUpdater
    {
        void Update(Person person);
    }
}
