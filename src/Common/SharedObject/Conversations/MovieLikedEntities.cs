/*
 * Holds a user's liked movies and a counter for the favorite-movies question, and answers queries
 * over them: links filtered by degree, whether recent entries share a pattern, favorites, and
 * movies to watch. Patterns are compared as ElementFilmType names, so a stored Pattern matches
 * only when it equals the enum's ToString output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{

    [Serializable]
    [DataContract]
    public class MovieLikedEntities : ElementsSystemLikedBase, IRelaunchableElement
    {
        public MovieLikedEntities()
        {
            Elements = new List<MovieLiked>();
        }
        public MovieLikedEntities(UserConversations parent) : this()
        {
            Parent = parent;
        }

        /// <summary>
        /// Excluded from the data contract, so a deserialized instance carries no Parent.
        /// </summary>
        [IgnoreDataMember]
        public UserConversations Parent { get; set; }

        [DataMember]
        public List<MovieLiked> Elements { get; set; }

        public List<string> GetLinks(int degree = -1)
        {
            // A degree of -1 disables filtering. With a degree of 3, only movies whose Degree is
            // at least 3 keep their link.
            var items = Elements.Where(a => degree == -1 || a.Degree >= degree).ToList();
            var response = new List<string>();
            if (items.Any())
            {
                response = items.Select(a => a.Movie.Link).ToList();
            }
            return response;
        }


        public bool HasLastElements(int count, ElementFilmType type)
        {
            if (Elements.Any())
            {
                // Checks the last count entries in list order. A count above the list size checks
                // them all, and a count of zero or less makes All over an empty sequence return
                // true.
                return Elements.TakeLast(count).All(a => a.Pattern == type.ToString());
            }
            return false;
        }


        #region For Favorites Movies
        [DataMember]
        public int FavoritesMoviesQuestionCount { get; set; }

        public void IncreaseFavoritesMoviesQuestionCount()
        {
            FavoritesMoviesQuestionCount += 1;
        }

        public bool FavoritesMoviesQuestionIsClosed()
        {
            // The question is closed once the count exceeds 3, that is, after the fourth
            // increment.
            return FavoritesMoviesQuestionCount > 3;
        }

        public bool FavoritesMoviesQuestionAreadyAsked()
        {
            return FavoritesMoviesQuestionCount > 0;
        }

        public List<MovieLiked> GetFavoritesMovies()
        {
            // A movie counts as a favorite if its current pattern or any past status entry marks
            // it so. The most recently updated come first.
            var response = Elements.Where(a => a.Pattern == ElementFilmType.AlreadySeenAndMyFavorite.ToString() 
            || a.StatusHistoricalItems.Any(b=>b.Pattern == ElementFilmType.AlreadySeenAndMyFavorite.ToString())).OrderByDescending(a => a.UpdatedDate);
            return response.ToList();

        }
        #endregion

        #region Film for friends
        public IEnumerable<MovieLiked> GetMoviesToWatch()
        {
            return Elements.Where(a => a.Pattern == ElementFilmType.MustToSee.ToString()).ToList();
        }

        public void RemoveElement(MovieLiked element)
        {
            // Matches by link, so every entry sharing the given movie's link is removed.
            Elements.RemoveAll(a => a.GetLink() == element.GetLink());
        }

        public bool ToRePushAsk()
        {
            // True for counts 1 to 3: the question has been asked at least once but is not yet
            // closed.
            return FavoritesMoviesQuestionAreadyAsked() && !FavoritesMoviesQuestionIsClosed();
        }
        #endregion
    }
}
