/*
 * Declares building a full Person object for one person id.
 */
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    public interface ICompletePersonBuilder
    {
        Person GetCompletePerson(string personid);
    }
}
