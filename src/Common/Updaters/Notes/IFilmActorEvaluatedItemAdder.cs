/*
 * Build takes a note item Guid, an Actor, a double degree and the noter.
 */
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using System;

namespace Common.Updaters.Notes
{
    public interface IFilmActorEvaluatedItemAdder
    {
        void Build(Guid noteItemId, Actor actor, double degree, string noter);
    }
}
