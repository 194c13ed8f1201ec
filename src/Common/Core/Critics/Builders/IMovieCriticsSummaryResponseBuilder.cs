/*
 * Contract that builds the critics summary for one movie id.
 */
using Common.Core.Critics.Models;

namespace Common.Core.Critics.Builders
{
    public interface IMovieCriticsSummaryResponseBuilder
    {
        CriticsSummaryResponse Build(string movieId);
    }
}
