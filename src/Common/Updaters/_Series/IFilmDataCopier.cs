/*
 * Copy takes two IFilmActorable films, the memory film first, then the database film.
 */
using Common.SharedObject.Cinemas;

namespace Common.Updaters._Series
{
    public interface IFilmDataCopier
    {
        void Copy(IFilmActorable memoryFilm, IFilmActorable databaseFilm);
    }
}
