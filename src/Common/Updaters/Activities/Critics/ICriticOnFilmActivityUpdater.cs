/*
 * Add takes critic id, film id, a noter id and an ICriticOnEnityType kind.
 */
using System;


namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnFilmActivityUpdater 
    {
        void Add(Guid criticId, string filmId, String noterId, ICriticOnEnityType type);
    }
}
