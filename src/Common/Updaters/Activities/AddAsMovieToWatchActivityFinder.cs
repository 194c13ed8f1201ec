/*
 * Finds the first to-watch activity in a list whose MovieId matches the given id, or returns null.
 * ActivityPredicate repeats that test so callers can apply it to remove every match.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class AddAsMovieToWatchActivityFinder : IMovieActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, string movieId)
        {
            // A null list returns null and does not throw.
            if (activities == null) return null;

            return
                activities.FirstOrDefault(a => ActivityPredicate(a, movieId));
        }

        public bool ActivityPredicate(ActivityData activity, string movieId)
        {
	        return activity is AddAsMovieToWatchData && ((AddAsMovieToWatchData) activity).MovieId == movieId;
        }
    }
}
