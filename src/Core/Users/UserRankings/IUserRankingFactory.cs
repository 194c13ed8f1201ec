/*
 * Declares a Complete step on a given UserRanking that returns nothing.
 */
namespace Common.Core.Users.UserRankings
{
    public interface IUserRankingFactory
    {
        void Complete(UserRanking data);
    }
}
