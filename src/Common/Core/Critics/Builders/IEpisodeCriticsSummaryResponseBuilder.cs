/*
 * Contract that builds a critics summary for an episode, given a series id and season and episode
 * positions.
 */
using Common.Core.Critics.Models;

namespace Common.Core.Critics.Builders
{
    public interface IEpisodeCriticsSummaryResponseBuilder
    {
        CriticsSummaryResponse Build(string seriesId, int seasonPosition, int episodePosition);
    }
}
