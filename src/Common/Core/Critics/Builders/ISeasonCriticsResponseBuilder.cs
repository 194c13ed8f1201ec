/*
 * Contract that builds full critic responses for a season, found by series id and season position,
 * taking start and offset.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ISeasonCriticsResponseBuilder
    {
        List<FullCriticResponse> Build(string seriesId, int seasonPosition, int start, int offset);
    }
}
