/*
 * Records a user post as an activity and returns that activity's id.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class UserPostActivityUpdater : UserActivityUpdater, IUserPostActivityUpdater
    {
        protected readonly IUserPostActivityFinder ActivityFinder;

        public UserPostActivityUpdater(UserConversations user) : base(user)
        {
            ActivityFinder = Container.Resolve<IUserPostActivityFinder>();
        }

        /// <summary>
        /// An existing activity for the post is taken out of the list so the base Add appends it
        /// again at the end with a fresh UpdatedDate. For example, with activities A, P, B,
        /// re-adding P gives A, B, P. The userId parameter plays no part.
        /// </summary>
        public String Add(String userId, String userPostId)
        {
            var activity = ActivityFinder.Find(User.Activities, userPostId);
            if (activity != null)
            {
                User.Activities.RemoveAll(a => a.Id == activity.Id);
            }

            if (activity == null)
            {
                activity = new UserPostData(ActivityFactory.Create(User.Id)) { UserPostId = userPostId };
            }

            Add(activity);
            return activity.Id;
        }
    }
}
