/*
 * Single Update method taking a Cinema.
 */
using Common.SharedObject.Cinemas;

namespace Common.Updaters.Movies
{
    public interface  IMovieUpdater
    {
        void Update(Cinema cinema);
    }
}
