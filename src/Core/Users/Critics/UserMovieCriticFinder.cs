using System;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public class UserMovieCriticFinder :  IUserFilmCriticFinder
    {
        #region IUserCriticFinder

        /// <summary>
        /// Retourne une critique d'un film pour un utilisateur
        /// </summary>
        /// <param name="user"></param>
        /// <param name="filmId"></param>
        /// <param name="criticId"></param>
        /// <returns></returns>
        public ElementBaseLiked Find(UserConversations user,string filmId,Guid criticId)
        {
            // The first liked movie with this film id is used. A missing movie or critic list
            // returns null.
            if (user == null) throw new ArgumentNullException("user");
            
            var movieLiked = user.Movies?.Elements?.FirstOrDefault(a => a.Movie?.Id == filmId);

            if (movieLiked == null) return null;
            return movieLiked.Critics?.Find(a => a.Id == criticId);
        }
        #endregion
    }
}
