/*
 * Filters all persons down to those whose current photo appears among their photos with a
 * width-to-height ratio between 0.74 and 0.76 inclusive.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Providers.Persons;
using Common.SharedObject.Persons;
using MoreLinq;
using Unity;
using Utility = Evrifen.Service.Utilities.Utility;

namespace Common.Core.PhotoPropagers
{
    public class PersonsWithCorrectPhotoProvider : IPersonsWithCorrectPhotoProvider
    {
        private readonly IPersonsProvider _personsProvider;

        public PersonsWithCorrectPhotoProvider()
        {
            this._personsProvider = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();

        }

        public List<Person> GetPersons()
        {
            var persons = new List<Person>();
            this._personsProvider.GetAllPersons().ForEach(person =>
            {
                if (Utility.IsNullOrEmpty(person.Photo))
                {
                    return;
                }
                var photo = person.GetAllPhotos().FirstOrDefault(a => (a.Image == person.Photo));
                if (photo == null)
                {
                    return;
                }
                // A zero height is skipped before the division so the ratio is always a finite
                // number.
                if (photo.Height == 0)
                {
                    return;
                }
                var division = ((double) photo.Width/(double) photo.Height);
                // For example, 300 by 400 gives 0.75 and is kept, while 400 by 400 gives 1.0 and
                // is dropped.
                if (division < 0.74 || division > 0.76)
                {
                    return;
                }
                persons.Add(person);
            });
            return persons;
        }
    }
}
