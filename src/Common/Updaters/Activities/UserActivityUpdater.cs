/*
 * Base for updaters that record a user's activities in two places: the user's own Activities list,
 * saved through the user updater, and a separate activity store reached through the activity
 * updater. Dependencies are resolved from the shared Unity container. The user passed in is held
 * by reference, shared with subclasses and changed in place.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;
using Unity;

namespace Common.Updaters.Activities
{
    public abstract class UserActivityUpdater : IUserActivityUpdater
    {
        protected readonly IUserUpdater UserUpdater;
        protected readonly IActivityFactory ActivityFactory;
        protected readonly IActivityUpdater ActivityUpdater;
        protected readonly IUnityContainer Container;
        protected readonly UserConversations User;

        /// <summary>
        /// This private constructor runs only through the protected constructor's this() call, so
        /// dependencies are resolved even before the user is checked for null.
        /// </summary>
        UserActivityUpdater()
        {
            Container = UnityContainerCommon.GetContainer();
            UserUpdater = Container.Resolve<IUserUpdater>();
            ActivityFactory = Container.Resolve<IActivityFactory>();
            ActivityUpdater = Container.Resolve<IActivityUpdater>();
        }

        protected UserActivityUpdater(UserConversations user) : this()
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            // Activities is guaranteed non-null from here on, so Add and the subclasses' finders
            // can use User.Activities directly.
            if (user.Activities == null)
            {
                user.Activities = new System.Collections.Generic.List<ActivityData>();
            }
            User = user;
        }

        /// <summary>
        /// The activity is appended only when no entry has the same id, so re-adding an existing
        /// activity refreshes its UpdatedDate without duplicating it. The user is saved first, then
        /// the activity is passed to the activity store.
        /// </summary>
        protected void Add(ActivityData activity)
        {
            activity.UpdatedDate = DateTime.Now;
            if (User.Activities.All(a => a.Id != activity.Id))
            {
                User.Activities.Add(activity);
            }

            UserUpdater.UpdateUser(User);
            ActivityUpdater.Add(activity);
        }

        /// <summary>
        /// This removes the activity from the user's list and saves the user; unlike the
        /// subclasses' Remove methods, it does not call the activity updater.
        /// </summary>
        public void Remove(String activityId)
        {
            if (User.Activities == null)
            {
                return;
            }

            User.Activities.RemoveAll(a => a.Id == activityId);
            UserUpdater.UpdateUser(User);
        }
    }
}
