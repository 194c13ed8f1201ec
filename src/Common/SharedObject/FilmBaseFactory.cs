/*
 * Reduces any IFilmBase to a plain FilmBase that carries its id, name and link, plus a photo for
 * films or seasons.
 */
using System;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Unity;

namespace Common.SharedObject
{
    public interface IFilmBaseFactory
    {
        IFilmBase Create(IFilmBase input);
    }

    public class FilmBaseFactory : IFilmBaseFactory
    {
        public IFilmBase Create(IFilmBase input)
        {
            if (input == null) throw new ArgumentNullException(nameof(input));

            // Photo is read from input as a Film first. If that yields null, it is read from input
            // as a Season. Any other input gets a null Photo.
            return new FilmBase
            {
                Id = input.Id,
                Name = input.Name,
                Link = input.Link,
                Photo = (input as Film)?.Photo ?? (input as Season)?.Photo
            };
        }
    }
}
