/*
 * Copy takes a source UserRanking first, then a destination UserRanking.
 */
using Common.Core.Users.UserRankings;

namespace Common.Updaters._Series
{
    public interface IUserRankingCopier
    {
        void Copy(UserRanking sourceRanking, UserRanking destRanking);
    }
}
