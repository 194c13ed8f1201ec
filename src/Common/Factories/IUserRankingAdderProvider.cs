/*
 * GetUserRankingLiked returns a UserRankingLiked for a given UserConversations user and
 * UserRanking.
 */
using Common.Core.Users.UserRankings;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IUserRankingAdderProvider
    {
        UserRankingLiked GetUserRankingLiked(UserConversations user, UserRanking userRanking);
    }
}
