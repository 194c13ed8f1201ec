/*
 * Declares building the ranking response for one ranking id.
 */
using Common.Core.Rankings.Models;

namespace Common.Core.Rankings.Builders
{
    public interface IUserRankingResponseHandler
    {
        RankingResponse GetUserRankingResponse(string rankingId);
    }
}
