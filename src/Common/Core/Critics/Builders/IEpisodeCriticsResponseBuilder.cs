/*
 * Contract that builds full critic responses for an episode, found by series id and by season and
 * episode positions, taking start and offset.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IEpisodeCriticsResponseBuilder
    {
        List<FullCriticResponse> Build(string seriesId, int seasonPosition, int episodePosition,int start, int offset);
    }
}
