/*
 * Likes or dislikes a movie for a user. Like and Dislike both call Action with a flag. Action
 * validates the identifier, loads the movie and the user, applies the flag to the user's entry for
 * the movie and to the movie, saves each of them, and then adds or removes a like activity.
 */
using System;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Likers;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Movies
{
    public class MovieLiker : ItemLiker , IEntityLiker
    {
        public void Like(string identifier, string entityId)
        {
            Action(identifier, entityId, true);
        }

        public void Dislike(string identifier, string entityId)
        {
            Action(identifier, entityId, false);
        }

        private void Action(string identifier, string entityId, bool tolike)
        {
            // All checks and lookups run before any write, so a malformed identifier, a missing
            // movie or a missing user leaves nothing changed.
            if (!identifier.IsObjectId())
                throw new NotSupportedException(nameof(identifier));

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);

            if (movie == null)
                throw new Exception($"movie with {entityId} does longer exist");

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);

            if (user == null)
                throw new Exception($"user with {identifier} does longer exist");

            // The provider is resolved with the loaded user as its user parameter.
            var filmLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);
            
            var elementLiker = Container.Resolve<IElementLikeBuilder>();

            // The user's copy is changed and saved before the movie's copy. The same identifier
            // and flag drive both BuildLike calls.
            elementLiker.BuildLike(filmLiked, identifier, tolike);

            Container.Resolve<IUserUpdater>().UpdateUser(user);

            elementLiker.BuildLike(movie, identifier, tolike);

            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            // The flag also chooses the activity call. A like adds an activity and a dislike
            // removes one, both keyed by the movie id and the identifier under the Movies activity
            // type.
            if (tolike)
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Movies.ToString(),
                    GetUserParameter(user)).Add(entityId, identifier);
            }
            else
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Movies.ToString(),
                    GetUserParameter(user)).Remove(entityId , identifier);
            }
        }
    }
}
