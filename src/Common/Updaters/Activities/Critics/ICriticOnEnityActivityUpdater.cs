/*
 * Contract with a single Remove keyed only by the critic's Guid.
 */
using System;

namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnEnityActivityUpdater 
    {
        void Remove(Guid criticId);
    }
}
