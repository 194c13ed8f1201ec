/*
 * Contract that returns a list of Photo from a PhotoWithPersons collection, given a count.
 */
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Activities
{
    public interface IPhotosRandomProvider
    {
        List<Photo> GetPhotos(ICollection<PhotoWithPersons> list, int count);
    }
}
