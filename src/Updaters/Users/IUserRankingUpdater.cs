/*
 * Single Update method taking a UserRanking.
 */
using Common.Core.Users.UserRankings;

namespace Common.Updaters.Users
{
    public interface IUserRankingUpdater
    {
        void Update(UserRanking userRanking);
    }
}
