/*
 * Finds the first favourite-movie activity in a list whose MovieId matches the given id, or
 * returns null. ActivityPredicate is public so callers can apply the same test in bulk removals.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public class AddAsFavoriteMovieActivityFinder : IMovieActivityFinder
    {
        public ActivityData Find(IEnumerable<ActivityData> activities, string movieId)
        {
            // A null list gives null instead of throwing, so callers treat it like no match.
            if (activities == null) return null ; 
            
            return
                activities.FirstOrDefault(a => ActivityPredicate(a, movieId));
        }

        public bool ActivityPredicate(ActivityData activity, string movieId)
        {
            return activity is AddAsFavoriteMovieData && ((AddAsFavoriteMovieData) activity).MovieId == movieId;
        }
    }
}
