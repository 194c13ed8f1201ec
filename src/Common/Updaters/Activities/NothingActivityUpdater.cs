/*
 * Fulfils the movie-activity updater contract with methods that do nothing, so no activity is ever
 * added or removed.
 */
namespace Common.Updaters.Activities
{
    public class NothingActivityUpdater : IAddMovieActivityUpdater
    {
        public void Add(string movieId)
        {
            
        }

        public void RemoveMovieActivity(string movieId)
        {
            
        }
    }
}
