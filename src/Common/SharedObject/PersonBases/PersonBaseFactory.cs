/*
 * Builds a PersonBase from a Person by copying Id, Photo, Link and FullName. FilmsCount is taken
 * from FilmographyCount, and null photo or video counts become zero.
 */
using Common.SharedObject.Persons;

namespace Common.SharedObject.PersonBases
{
    public class PersonBaseFactory : IPersonBaseFactory
    {
        public PersonBase Create(Person person)
        {
            var personBase = new PersonBase
            {
                Id = person.Id,
                Photo = person.Photo,
                Link = person.Link,
                FullName = person.FullName,
                FilmsCount = person.FilmographyCount,
                PhotosCount = person.PhotosCount ?? 0,
                VideosCount = person.VideosCount ?? 0
            };
            return personBase;
        }
    }
}
