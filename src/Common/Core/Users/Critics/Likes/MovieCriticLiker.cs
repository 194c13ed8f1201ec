/*
 * Toggles a user's like on a critic attached to a movie. The movie, the liking user and the critic
 * on that movie are all found before anything is changed, and any missing one raises an exception.
 * The like is applied to the critic under the user's liked copy of the movie, saved through
 * IUserUpdater, then to the movie's own critic, saved with the movie through the updater
 * registered under the Normal name.
 */
using System;
using System.Linq;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Critics.Likes
{
    public class MovieCriticLiker : CriticLiker, IFilmCriticLiker
    {
        public void Like(string ownerCritic, string filmId, Guid criticId, string likerId, bool toLike)
        {
            // Ids failing Utility.IsObjectId raise NotSupportedException carrying the parameter
            // name.
            if (!Utility.IsObjectId(likerId))
            {
                throw new NotSupportedException(nameof(likerId));
            }
            if (!Utility.IsObjectId(ownerCritic))
            {
                throw new NotSupportedException(nameof(ownerCritic));
            }
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(filmId);
            if (movie == null)
            {
                throw new Exception($"movie with {filmId} does longer exist");
            }
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(likerId);
            if (user == null)
            {
                throw new Exception($"user with {likerId} does longer exist");
            }
            var criticBase = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (criticBase == null)
            {
                throw new Exception($"critic {criticId} for movie {movie.Id} does longer exist");
            }
            // The liked-movie provider is built with this user injected; its result is the parent
            // handed to ICriticAdderProvider.
            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var movieCritic = Container.Resolve<ICriticAdderProvider>().GetCritic(movieLiked, criticId);
            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            likeBuilder.BuildLike(movieCritic, likerId, toLike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            likeBuilder.BuildLike(criticBase, likerId, toLike);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            // The activity entry is tagged LikeOnCriticMovie; removal needs only the critic id and
            // the liker.
            if (toLike)
            {
                Container.Resolve<ILikeOnCritricFilmActivityUpdater>(GetUserParameter(user))
                    .Add(ownerCritic, filmId, criticId, likerId, ICriticOnEnityType.LikeOnCriticMovie);
            }
            else
            {
                Container.Resolve<ILikeOnCritricFilmActivityUpdater>(GetUserParameter(user))
                    .Remove(criticId, likerId);
            }
        }
    }
}
