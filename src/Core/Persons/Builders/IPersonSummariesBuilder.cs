/*
 * Declares building the list of PersonSummary entries for one Person.
 */
using System.Collections.Generic;
using Common.Core.Persons.Models;
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    public interface IPersonSummariesBuilder
    {
        List<PersonSummary> Build(Person person);
    }
}
