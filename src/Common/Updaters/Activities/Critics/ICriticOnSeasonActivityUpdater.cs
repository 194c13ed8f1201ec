/*
 * Add takes the critic id, series and season ids, and the critic's user.
 */
using System;


namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnSeasonActivityUpdater 
    {
        void Add(Guid criticId, string seriesId, string seasonId, String userCritic);
    }
}
