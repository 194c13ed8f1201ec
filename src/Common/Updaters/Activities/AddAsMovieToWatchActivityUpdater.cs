/*
 * Records or withdraws a user's to-watch activity for a movie. The user's Activities list and the
 * activity store are kept in step. The finder is resolved by name from the shared container when
 * the object is built. Each operation saves the user before it calls ActivityUpdater.
 */
using System;
using Common.Containers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class AddAsMovieToWatchActivityUpdater : UserActivityUpdater , IAddMovieActivityUpdater
    {
        private readonly IMovieActivityFinder _activityFinder;
        public AddAsMovieToWatchActivityUpdater(UserConversations user) : base(user)
        {
            _activityFinder = 
                UnityContainerCommon
                    .GetContainer()
                    .Resolve<IMovieActivityFinder>(MovieActivityFinder.AddAsMovieToWatch.ToString());
        }

        public void Add(string movieId)
        {
            // Reusing a found entry and only stamping DateTime.Now keeps one entry per movie
            // across repeated Add calls.
            var activityData =  _activityFinder.Find(User.Activities, movieId);

            if (activityData != null)
            {
                activityData.Date = DateTime.Now;
            }
            else
            {
                // Otherwise a fresh entry is made from the base data ActivityFactory builds for
                // the user's Id.
                activityData = new AddAsMovieToWatchData(ActivityFactory.Create(User.Id))
                {
                    MovieId = movieId
                };

                User.Activities.Add(activityData);
            }


            UserUpdater.UpdateUser(User);

            // The found or new object is passed to the store.
            ActivityUpdater.Add(activityData);
        }

        public void RemoveMovieActivity(string movieId)
        {
            var activityData = _activityFinder.Find(User.Activities, movieId);
            // The predicate removes all matching entries from the user. Only the first match's Id
            // goes to the store.
            User.Activities.RemoveAll(a => _activityFinder.ActivityPredicate(a, movieId));
            UserUpdater.UpdateUser(User);

            // When nothing matched, the user is saved but the store is not touched.
            if (activityData == null) return;
            ActivityUpdater.Remove(activityData.Id);
        }
    }
}
