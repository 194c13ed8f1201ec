/*
 * Records a like on a critic of a series episode as a user activity.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class LikeOnCritricEpisodeActivityUpdater : LikeOnCriticEntityActivityUpdater, ILikeOnCritricEpisodeActivityUpdater
    {
        public LikeOnCritricEpisodeActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// A new activity is created on every call without checking for an existing like.
        /// ownerCritic is stored as UserCritic and filmId as SeriesId, which lets
        /// LikeCriticOnEntityActivityFinder match it by critic and liker.
        /// </summary>
        public void Add(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId, string episodeId)
        {
            var activity = new LikeOnCriticEpisodeData(ActivityFactory.Create(User.Id))
            {
                SeriesId = filmId,
                CriticId = criticId,
                Liker = liker,
                SeasonId = seasonId,
                EpisodeId = episodeId,
                UserCritic = ownerCritic
            };

            Add(activity);
        }
    }
}
