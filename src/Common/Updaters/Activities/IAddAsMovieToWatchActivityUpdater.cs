/*
 * Adds or removes a to-watch activity for a movie id.
 */
namespace Common.Updaters.Activities
{
    public interface IAddAsMovieToWatchActivityUpdater
    {
        void Add(string movieId);
        void Remove(string movieId);
    }
}
