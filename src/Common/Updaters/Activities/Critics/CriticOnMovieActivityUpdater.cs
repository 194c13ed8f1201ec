/*
 * Records that a user wrote a critic on a movie or a series, choosing the data type through the
 * resolved critic factory.
 */
using System;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities.Critics
{
    public class CriticOnMovieActivityUpdater : CriticOnEnityActivityUpdater, ICriticOnFilmActivityUpdater
    {
        public CriticOnMovieActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// When an activity for this critic id exists, it is reused and the factory is not called,
        /// so type and filmId have no effect on it.
        /// </summary>
        public void Add(Guid criticId, string filmId, string userCritic, ICriticOnEnityType type)
        {
            var activity = ActivityFinder.Find(User.Activities, criticId);

            if (activity == null)
            {
                activity = Container.Resolve<ICriticOnFilmFactory>()
                    .CreateData(ActivityFactory.Create(User.Id), criticId, filmId, userCritic, type);
            }

            Add(activity);
        }
    }
}
