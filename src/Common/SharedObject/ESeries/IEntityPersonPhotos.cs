/*
 * Exposes photos tagged with persons and a way to gather the participants as PersonBase.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
    public interface IEntityPersonPhotos
    {
        List<PhotoWithPersons> Photos { get; set; }
        List<PersonBase> GetAllParticipants();
    }
}
