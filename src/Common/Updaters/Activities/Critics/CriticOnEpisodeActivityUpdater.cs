/*
 * Records that a user wrote a critic on a series episode.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class CriticOnEpisodeActivityUpdater : CriticOnEnityActivityUpdater, ICriticOnEpisodeActivityUpdater
    {
        public CriticOnEpisodeActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// An existing activity for this critic id is reused as is, and the series, season and
        /// episode arguments are ignored in that case. The base Add then refreshes its UpdatedDate
        /// without appending a duplicate.
        /// </summary>
        public void Add(Guid criticId, string seriesId, string seasonId, string episodeId, string userCritic)
        {
            var activity = ActivityFinder.Find(User.Activities, criticId);

            if (activity == null)
            {
                activity = new CriticOnEpisodeData(ActivityFactory.Create(User.Id))
                {
                    CriticId = criticId,
                    SeriesId = seriesId,
                    SeasonId = seasonId,
                    EpisodeId = episodeId,
                    UserCritic = userCritic
                };
            }

            Add(activity);
        }
    }
}
