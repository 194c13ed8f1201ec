/*
 * Builds a reduced copy of a person for feed entries, holding id, names, birth, photo and crafts;
 * other members of the source are left at their defaults.
 */
using System.Diagnostics.CodeAnalysis;
using Common.SharedObject.Persons;

namespace Common.Core.Activities.Reducers
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class PersonDataReducer : IPersonDataReducer
    {
        public Person GetPerson(Person person)
        {
            return new Person
            {
                Id = person.Id,
                Name = person.Name,
                FullName = person.FullName,
                Birth = person.Birth,
                Photo = person.Photo,
                Crafts = person.Crafts,
            };
        }
    }
}
