/*
 * Lists the user's favourite actors who appear in a given movie. The favourites builder derives
 * actors from the user's movies, and only those whose link the movie confirms through HasActor are
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Suggestions.Movies.FavoritesActors;
using Unity;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    /// <summary>
    /// The user's favorite actors who play in the movie
    /// </summary>
    public class SuggestedActorsBuilder : ISuggestedActorsBuilder
    {
        public List<IActorWithMovieLiked> GetActors(UserConversations user, Cinema movie)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (movie == null)
            {
                throw new ArgumentNullException(nameof(movie));
            }

            // Each call recomputes the favourites from all of the user's movies, so calling this
            // once per movie repeats that work.
            return UnityContainerCommon.GetContainer().Resolve<IFavoritesActorsBuider>()
                .GetActors(user.GetMovies())
                .Where(a => movie.HasActor(a.Actor.Link))
                .ToList();
        }
    }
}
