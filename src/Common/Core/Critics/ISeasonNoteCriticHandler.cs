/*
 * Contract that handles a season critic for a film and a season id, with an optional critic id,
 * and returns an EvaluatedItem.
 */
using Common.SharedObject;
using System;

namespace Common.Core.Critics
{
    public interface ISeasonNoteCriticHandler
    {
         EvaluatedItem CriticFilm(string noter, string filmId, string seasonId, Guid? criticId, double value, string comment);
    }
}
