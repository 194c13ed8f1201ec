/*
 * User data a suggester reads: whether the user has movies and the last movie link, an
 * already-suggested check by link, liked tags and categories, movies overall or by
 * ElementFilmType, and favourite actors.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations
{
    public interface IUserSuggestable
    {
        string Id { get; set; }
        bool HasMovies();
        string GetLastMovieLink();
        bool AreadySuggested(string link);
        IElementsSystemLiked GetTagsLiked();
        IElementsSystemLiked GetCategoriesLiked();
        IList<IMovieLinkable> GetMovies(ElementFilmType type);
        IList<IMovieLinkable> GetMovies();
        IEnumerable<IActorLiked> GetFavoritesActors();
    }
}
