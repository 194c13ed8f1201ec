/*
 * Fetches one UserRanking by id, or a list for a sequence of ranking ids.
 */
using System.Collections.Generic;
using Common.Core.Users.UserRankings;

namespace Common.Providers.Users
{
    public interface IUserRankingsProvider
    {
        UserRanking GetUserRanking(string rankingId);

        List<UserRanking> GetUserRankings(IEnumerable<string> rankingIds);
    }
}
