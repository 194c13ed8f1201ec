/*
 * Contract that builds an EvaluatedItem for an IFilmCriticable from a noter, an element id, a
 * value and a comment.
 */
using Common.SharedObject;
using Common.Updaters.Notes;
using System;

namespace Common.Core.Critics
{
    public interface IFilmCriticsBuilder
    {
        EvaluatedItem Build(IFilmCriticable item, string noter, Guid elementId, double value, string comment);
    }
}
