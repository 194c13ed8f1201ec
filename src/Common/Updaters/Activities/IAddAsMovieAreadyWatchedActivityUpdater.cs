/*
 * Adds or removes an already-watched activity for a movie id.
 */
namespace Common.Updaters.Activities
{
    public interface IAddAsMovieAreadyWatchedActivityUpdater
    {
        void Add(string movieId);
        void Remove(string movieId);
    }
}
