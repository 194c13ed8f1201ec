/*
 * Holds the add and remove steps shared by like activities for the current user. Both directions
 * update the user first and then the shared store.
 */
using Common.Containers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public abstract class LikeOnItemActivityUpdater : UserActivityUpdater ,ILikeOnItemActivityUpdater
    {
        protected LikeOnItemActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Appends the activity to User.Activities, saves the user, and then writes the same record
        /// to the shared store.
        /// </summary>
        protected void AddActivity(ActivityData activity)
        {
            User.Activities.Add(activity);
            
            UserUpdater.UpdateUser(User);
            ActivityUpdater.Add(activity);
        }

        public void Remove(string itemId, string likerId)
        {

            // Unity resolves the finder by name, and the name is the enum member's name:
            // LikeOnEnityActivityType.Movies becomes "Movies". A finder must be registered under
            // that exact name for each type a subclass returns.
            var activityFinder = Container.Resolve<ILikeOnEntityActivityFinder>(GetEntityType().ToString());
            var activity =  activityFinder.Find(User.Activities, itemId, likerId);
            // If this liker has no like on this item, nothing changes and nothing is saved.
            if (activity == null)
            {
                return;

            }
            // Removing by Id drops every entry with that Id. The user is saved before the shared
            // record is deleted.
            User.Activities.RemoveAll(a => a.Id == activity.Id);
            UserUpdater.UpdateUser(User);
            ActivityUpdater.Remove(activity.Id);
        }

        protected abstract LikeOnEnityActivityType GetEntityType();
    }
}
