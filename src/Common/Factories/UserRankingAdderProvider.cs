/*
 * Finds or adds the user's UserRankingLiked record for a ranking, matched by ranking id, and
 * creates InterestedUserRankings on first use. Repeated calls with one ranking return the same
 * record.
 */
using System;
using System.Linq;
using Common.Core.Users.UserRankings;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public class UserRankingAdderProvider : IUserRankingAdderProvider
    {
        public UserRankingLiked GetUserRankingLiked(UserConversations user, UserRanking userRanking)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));

            if (userRanking == null) throw new ArgumentNullException(nameof(userRanking));

            if (user.InterestedUserRankings == null)
                user.InterestedUserRankings = new UserRankingLikedEntities();

            // Matching is by id only, so a different UserRanking object with the same Id finds the
            // existing record.
            var userRankingLiked = user.InterestedUserRankings.Elements.FirstOrDefault(a => a.UserRankingId == userRanking.Id);
            if (userRankingLiked == null)
            {
                userRankingLiked = new UserRankingLiked { Id = Guid.NewGuid(), UserRankingId = userRanking.Id };
                user.InterestedUserRankings.Elements.Add(userRankingLiked);
            }
            return userRankingLiked;
        }
    }
}
