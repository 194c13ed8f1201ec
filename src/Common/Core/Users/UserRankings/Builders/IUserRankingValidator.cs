/*
 * Validate returns a bool for a UserRanking, and Message exposes a string from the same validator.
 */
namespace Common.Core.Users.UserRankings.Builders
{
    public interface IUserRankingValidator
    {
        string Message { get; }

        bool Validate(UserRanking userRanking);
    }
}
