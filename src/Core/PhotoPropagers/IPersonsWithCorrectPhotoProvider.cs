/*
 * Declares supplying a list of persons without taking any input.
 */
using System.Collections.Generic;
using Common.SharedObject.Persons;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonsWithCorrectPhotoProvider
    {
        List<Person> GetPersons();
    }
}
