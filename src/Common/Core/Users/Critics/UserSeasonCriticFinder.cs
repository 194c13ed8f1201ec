/*
 * Finds the critic entry a user keeps for one season of a liked series, or returns null when the
 * series, season, critic list or critic is missing.
 */
using System;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public class UserSeasonCriticFinder : IUserSeasonCriticFinder
    {
        /// <summary>
        /// Only a null user throws; every other gap yields null.
        /// </summary>
        public ElementBaseLiked Find(UserConversations user, string filmId, string seasonId, Guid criticId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            var film = user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == filmId);
            var season = film?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            if (season == null)
            {
                return null;
            }
            return season.Critics?.Find(a => a.Id == criticId);
        }
    }
}
