/*
 * Contract with a single Remove taking an activity id as a string.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IUserActivityUpdater 
    {
        void Remove(String activityId);
    }
}
