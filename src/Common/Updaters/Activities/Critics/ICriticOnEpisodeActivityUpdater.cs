/*
 * Add takes the critic id, series, season and episode ids, and the critic's user.
 */
using System;


namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnEpisodeActivityUpdater 
    {
        void Add(Guid criticId, string seriesId, string seasonId, string episodeId, String userCritic);
    }
}
