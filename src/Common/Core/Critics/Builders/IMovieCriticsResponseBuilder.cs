/*
 * Contract that builds full critic responses for a movie id, taking start and offset.
 */
using Common.Core.Critics.Models;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IMovieCriticsResponseBuilder
    {
        List<FullCriticResponse> Build(string movieId, int start, int offset);
    }
}
