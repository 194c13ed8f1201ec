/*
 * Template for likes on a single entity. Add asks the subclass's GetActivity for a finished record
 * and passes it to the inherited Add.
 */
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public abstract class LikeOnEntityActivityUpdater : LikeOnItemActivityUpdater ,ILikeOnEntityActivityUpdater
    {
        protected LikeOnEntityActivityUpdater(UserConversations user) : base(user)
        {          
        }

         public void Add(string entityId, string likerId)
        {
            var activity = GetActivity(entityId, likerId);
            Add(activity);
        }

        /// <summary>
        /// The subclass must also implement GetEntityType, which LikeOnItemActivityUpdater
        /// declares.
        /// </summary>
        protected abstract ActivityData GetActivity(string entityId,string likerId);
    }
}
