/*
 * Contract that handles a film-level critic, with an optional element id, and returns an
 * EvaluatedItem.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Critics
{
    public interface INoteCriticFilmHandler
    {
        EvaluatedItem CriticFilm(string noter, string filmId, Guid? elementId, double value, string comment);
    }
}
