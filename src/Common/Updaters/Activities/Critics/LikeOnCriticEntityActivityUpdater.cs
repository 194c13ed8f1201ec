/*
 * Base for updaters of activities that record a like on a critic. It holds the finder that locates
 * the like by critic id and liker.
 */
using System;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities.Critics
{
    public abstract class LikeOnCriticEntityActivityUpdater : UserActivityUpdater, ILikeOnCriticEntityActivityUpdater
    {
        private readonly ILikeCriticOnEntityActivityFinder _activityFinder;

        protected LikeOnCriticEntityActivityUpdater(UserConversations user) : base(user)
        {
            _activityFinder = Container.Resolve<ILikeCriticOnEntityActivityFinder>();
        }

        /// <summary>
        /// Removes only the single activity the finder matched, by its id. The user is saved before
        /// the activity store is updated, and nothing changes when no like is found.
        /// </summary>
        public void Remove(Guid criticId, string likerId)
        {
            var activity = _activityFinder.Find(User.Activities, criticId, likerId);
            if (activity == null)
            {
                return;
            }

            User.Activities.RemoveAll(a => a.Id == activity.Id);
            UserUpdater.UpdateUser(User);
            ActivityUpdater.Remove(activity.Id);
        }
    }
}
