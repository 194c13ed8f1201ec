/*
 * Records a user ranking as an activity and returns that activity's id, reusing any earlier
 * activity for the same ranking.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class UserRankingActivityUpdater : UserActivityUpdater, IUserRankingActivityUpdater
    {
        protected readonly IUserRankingActivityFinder ActivityFinder;

        public UserRankingActivityUpdater(UserConversations user) : base(user)
        {
            ActivityFinder = Container.Resolve<IUserRankingActivityFinder>();
        }

        /// <summary>
        /// A matching activity is removed and then re-appended by the base Add, which moves it to
        /// the end of the list and refreshes its date. Otherwise a new one is created; either way
        /// its id is returned.
        /// </summary>
        public String Add(String userId, String userRankingId)
        {
            var activity = ActivityFinder.Find(User.Activities, userRankingId);
            if (activity != null)
            {
                User.Activities.RemoveAll(a => a.Id == activity.Id);
            }

            if (activity == null)
            {
                activity = new UserRankingData(ActivityFactory.Create(User.Id)) { UserRankingId = userRankingId };
            }

            Add(activity);
            return activity.Id;
        }
    }
}
