/*
 * Contract that handles an episode critic from a noter, with an optional critic id, a value and a
 * comment, and returns an EvaluatedItem.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Critics
{
    public interface IEpisodeCriticHandler
    {
        EvaluatedItem CriticFilm(string noter, string filmId,string seasonId,string episodeId, Guid? criticId, double value, string comment);
    }
}
