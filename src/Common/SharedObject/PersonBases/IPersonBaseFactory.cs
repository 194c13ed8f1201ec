/*
 * Converts a Person into its PersonBase form through a factory contract.
 */
using Common.SharedObject.Persons;

namespace Common.SharedObject.PersonBases
{
    public interface IPersonBaseFactory
    {
         PersonBase Create(Person person);
    }
}
