/*
 * Contract that builds full critic responses for a series id, taking start and offset.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ISeriesCriticsReponseBuilder
    {
        List<FullCriticResponse> Build(string seriesId, int start, int offset);
    }
}
