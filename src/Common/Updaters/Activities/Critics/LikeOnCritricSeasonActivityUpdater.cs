/*
 * Records a like on a critic of a series season as a user activity.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class LikeOnCritricSeasonActivityUpdater : LikeOnCriticEntityActivityUpdater, ILikeOnCritricSeasonActivityUpdater
    {
        public LikeOnCritricSeasonActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Each call builds a new activity; likerId goes into Liker, which Remove later matches
        /// together with the critic id.
        /// </summary>
        public void Add(string ownerCritic, string filmId, Guid criticId, string likerId, string seasonId)
        {
            var activity = new LikeOnCriticSeasonData(ActivityFactory.Create(User.Id))
            {
                SeriesId = filmId,
                CriticId = criticId,
                Liker = likerId,
                SeasonId = seasonId,
                UserCritic = ownerCritic
            };

            Add(activity);
        }
    }
}
