/*
 * Base for updaters of the activities created when a user writes a critic. It resolves the critic
 * activity finder that subclasses use to reuse an existing activity for the same critic id.
 */
using System;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities.Critics
{
    public abstract class CriticOnEnityActivityUpdater : UserActivityUpdater, ICriticOnEnityActivityUpdater
    {
        protected readonly ICriticOnEntityActivityFinder ActivityFinder;

        protected CriticOnEnityActivityUpdater(UserConversations user) : base(user)
        {
            ActivityFinder = Container.Resolve<ICriticOnEntityActivityFinder>();
        }

        /// <summary>
        /// Every critic activity with this critic id is removed from the user's list and the user
        /// is saved. Only the first match, found beforehand, is also removed from the activity
        /// store; with no match, only the user is saved.
        /// </summary>
        public void Remove(Guid criticId)
        {
            var activity = ActivityFinder.Find(User.Activities, criticId);
            User.Activities.RemoveAll(a => ActivityFinder.ActivityPredicate(a, criticId));
            UserUpdater.UpdateUser(User);

            if (activity == null)
            {
                return;
            }
            ActivityUpdater.Remove(activity.Id);
        }
    }
}
