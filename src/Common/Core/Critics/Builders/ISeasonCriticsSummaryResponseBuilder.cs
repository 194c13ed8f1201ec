/*
 * Contract that builds a critics summary for a season, given a series id and a season position.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;

namespace Common.Core.Critics.Builders
{
    public interface ISeasonCriticsSummaryResponseBuilder
    {
        CriticsSummaryResponse Build(string seriesId, int seasonPosition);
    }
}
