/*
 * Finds a single critic that a user wrote on a series episode by walking the user's series, season
 * and episode entries by id.
 */
using System;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public class UserEpisodeCriticFinder : IUserEpisodeCriticFinder
    {
        #region IUserCriticFinder

        /// <summary>
        /// Retourne une critique pour un episode d'un utilisateur
        /// </summary>
        /// <param name="user"></param>
        /// <param name="filmId"></param>
        /// <param name="seasonId"></param>
        /// <param name="episodeId"></param>
        /// <param name="criticId"></param>
        /// <returns></returns>
        public ElementBaseLiked Find(
            UserConversations user,
            string filmId,
            string seasonId,
            string episodeId,
            Guid criticId)
        {
            if (user==null) throw new ArgumentNullException("user");

            // Each level takes the first match and uses null propagation, so a missing series,
            // season or episode, or a null list at any level, yields null instead of an exception.
            var episodeLiked = user.Series?.Elements?.FirstOrDefault(a=>a.Series?.Id == filmId)?.
                SeasonLikeds?.FirstOrDefault(a=> a.Season?.Id == seasonId)?.
                EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);

            if (episodeLiked == null) return null;
            // Also returns null when the episode has no critics list or no critic has criticId.
            return episodeLiked.Critics?.Find(a => a.Id == criticId);
        }

        #endregion
    }
}
