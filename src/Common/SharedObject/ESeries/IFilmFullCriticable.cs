/*
 * Combines film critic and evaluation contracts and adds a read-only actor list.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using Common.Updaters.Notes;

namespace Common.SharedObject.ESeries
{
    public interface IFilmFullCriticable: IFilmCriticable,IFilmEvaluatable
    {
        List<Actor> Actors { get; }
    }
}
