/*
 * Records a user's note and comment on a movie in two places: on the user's own liked-movie entry
 * and on the movie itself. It checks the ids, loads the movie and the user, and finds or creates
 * the user's MovieLiked. The user critics builder then adds or edits the entry, and the user is
 * saved. Next it builds the movie-side critic with the same id and saves the movie. Finally it
 * logs an activity and refreshes a global-note file in the background.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.Files.Recorders;
using Common.Exceptions;
using Common.Updaters.Activities.Critics;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Critics
{
    public class MovieNoteCriticHandler : NoteCriticHandler, INoteCriticFilmHandler
    {
        private readonly Providers.Movies.IMoviesProvider _moviesProvider;
        private readonly Updaters.Movies.IMovieUpdater _movieUpdater;
        private readonly Factories.IMovieLikedFactory _movieLikedFactory;

        public MovieNoteCriticHandler(ILogger logger) : base(logger)
        {
            _moviesProvider =
                Container.Resolve<Providers.Movies.IMoviesProvider>();

            _movieUpdater =
                Container.Resolve<Updaters.Movies.IMovieUpdater>(Updaters._Series.EntityUpdaterType.Normal.ToString());

            _movieLikedFactory =
                Container.Resolve<Factories.IMovieLikedFactory>();
        }

        public SharedObject.EvaluatedItem CriticFilm(string noter, string filmId, Guid? elementId, double value, string comment)
        {
            if (noter.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(noter));

            if (filmId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filmId));

            var movie = _moviesProvider.GetMovieById(filmId);
            if (movie == null)
                throw new SeriesNotExistException(filmId);

            // The movie lookup runs before this format check, so an unknown film is reported
            // before a malformed noter.
            if (!noter.IsObjectId())
                throw new NotSupportedException(nameof(noter));

            var user = UserProvider.GetUserByIdentifier(noter);
            if (user == null)
                throw new UserNotExistException(noter);

            if (user.Movies == null)
                user.Movies = new SharedObject.Conversations.MovieLikedEntities();

            // Entries are matched by movie id. The user's first critic on this movie creates the
            // liked entry and adds it to the user's list.
            var movieLiked = user.Movies.Elements.FirstOrDefault(a => a.Movie.Id == filmId);
            if (movieLiked == null)
            {
                movieLiked = _movieLikedFactory.Create(movie);

                user.Movies.Elements.Add(movieLiked);
            }

            // A null or unknown elementId creates a new critic, while a known one is edited in
            // place. The returned element's Id links this user-side critic to the movie-side one
            // built next.
            var concreteElement = UserCriticsBuilder.Build(movieLiked, noter, elementId, value, comment);

            // The user is saved before the movie critic is built. If CriticsBuilder or the movie
            // update then throws, the user's copy is already stored.
            UserUpdater.UpdateUser(user);
            var critic = CriticsBuilder.Build(movie, noter, concreteElement.Id.Value, value, comment);

            _movieUpdater.Update(movie);

            var updater = Container.Resolve<ICriticOnFilmActivityUpdater>(GetUserParameter(user));
            updater.Add(concreteElement.Id.Value, filmId, noter, ICriticOnEnityType.CriticOnMovie);

            // This task is not awaited. Task.Yield makes the lambda give up its thread at once, so
            // the upload runs later on the pool and any exception in it never reaches this method,
            // which returns the critic straight away.
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserMovieGlobalNoteFileHandler>(GetLoggerParam()).Upload(noter, movie.Id);
            });

            return critic;
        }
    }
}
