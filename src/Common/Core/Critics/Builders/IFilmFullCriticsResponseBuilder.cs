/*
 * Contract that builds full critic responses for an IFilmFullCriticable film, taking start and
 * offset values.
 */
using Common.Core.Critics.Models;
using Common.SharedObject.ESeries;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IFilmFullCriticsResponseBuilder
    {
        List<FullCriticResponse> Build(IFilmFullCriticable film, int start, int offset);
    }
}
