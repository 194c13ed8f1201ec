/*
 * Records that a user wrote a critic on a series season.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class CriticOnSeasonActivityUpdater : CriticOnEnityActivityUpdater, ICriticOnSeasonActivityUpdater
    {
        public CriticOnSeasonActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// An activity that already exists for this critic id is kept unchanged except for its
        /// UpdatedDate, which the base Add refreshes. The series, season and critic-author
        /// arguments only apply when a new activity is built.
        /// </summary>
        public void Add(Guid criticId, string seriesId, string seasonId, string userCritic)
        {
            var activity = ActivityFinder.Find(User.Activities, criticId);

            if (activity == null)
            {
                activity = new CriticOnSeasonData(ActivityFactory.Create(User.Id))
                {
                    CriticId = criticId,
                    SeriesId = seriesId,
                    SeasonId = seasonId,
                    UserCritic = userCritic
                };
            }

            Add(activity);
        }
    }
}
