/*
 * Contract that returns a title string for a UserRanking.
 */
using Common.Core.Users.UserRankings;

namespace Common.Core.Files.Recorders
{
    public interface IUserRankingTitleProvider
    {
        string GetTitle(UserRanking userRanking);
    }
}
