/*
 * Base class for the comment activity updaters. The constructor resolves an ICommentActivityFinder
 * from the Unity container. Remove uses that finder to locate the user's activity by comment Guid.
 */
using System;
using Common.Containers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public abstract class CommentActivityUpdater : UserActivityUpdater,ICommentActivityUpdater
    {
        private readonly ICommentActivityFinder _activityFinder;

        protected CommentActivityUpdater(UserConversations user) :base(user)
        {
            _activityFinder = UnityContainerCommon.GetContainer().Resolve<ICommentActivityFinder>();
        }

        public void Remove(Guid commentId)
        {
            var userActivity = _activityFinder.Find(User.Activities, commentId);
            // No matching activity means there is nothing to undo, so the method returns without
            // saving.
            if (userActivity == null)
            {
                return;

            }

            // Removing by Id also drops any other entries with that Id. The user is saved before
            // the shared record is deleted, so if the delete throws, the user is already stored
            // without the entry.
            User.Activities.RemoveAll(a => a.Id == userActivity.Id);
            UserUpdater.UpdateUser(User);
            ActivityUpdater.Remove(userActivity.Id);
        }
    }
}
