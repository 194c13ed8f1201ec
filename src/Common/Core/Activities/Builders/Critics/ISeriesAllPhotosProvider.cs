
/*
 * Contract that returns a list of PhotoWithPersons for a given Series.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;

using System.Collections.Generic;

namespace Common.Core.Activities.Builders.Critics
{
    public interface ISeriesAllPhotosProvider
    {
        List<PhotoWithPersons> GetPhotos(Series series);
    }
}
