/*
 * Contract that builds the critics summary for one series id.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;

namespace Common.Core.Critics.Builders
{
    public interface ISeriesCriticsSummaryResponseBuilder
    {
        CriticsSummaryResponse Build(string seriesId);
    }
}
