/*
 * Derives IActorWithMovieLiked entries from a sequence of IMovieLinkable movies.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public interface IFavoritesActorsBuider
    {
        IEnumerable<IActorWithMovieLiked> GetActors(IEnumerable<IMovieLinkable> movies);
    }
}
