/*
 * Finds by Guid the critic entry a user keeps for a liked series; a null user throws, while a
 * missing series, list or critic gives null.
 */
using System;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public class UserSeriesCriticFinder : IUserFilmCriticFinder
    {
        public ElementBaseLiked Find(UserConversations user, string filmId, Guid criticId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            var series = user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == filmId);
            if (series == null)
            {
                return null;
            }
            return series.Critics?.Find(a => a.Id == criticId);
        }
    }
}
