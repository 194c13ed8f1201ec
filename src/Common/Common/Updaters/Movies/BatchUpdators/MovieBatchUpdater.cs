/*
 * Saves movies in two ways. The normal updater adds a movie with a null or empty Id and updates
 * any other movie as given. The batch updater adds a new movie the same way. For an existing Id it
 * loads the stored movie, passes the input and the stored movie to the film data copier, and saves
 * the stored one. It then builds a searched entity from the input movie.
 */
using Common.Containers;
using Common.Core.Search.Cache.Models;
using Common.Datas;
using Common.Exceptions;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Movies
{
    public class MovieNormalUpdater : _Series.EntityUpdater, IMovieUpdater
    {
        public void Update(SharedObject.Cinemas.Cinema movie)
        {
            if (movie.Id.IsNullOrEmpty())
            {
                MongoContext.Instance.CinemaFactory.Add(movie);
            }
            else
            {
                MongoContext.Instance.CinemaFactory.Update(movie);
            }
        }
    }

    public class MovieBatchUpdater : _Series.EntityUpdater, IMovieUpdater
    {
        public void Update(SharedObject.Cinemas.Cinema movie)
        {
            if (movie.Id.IsNullOrEmpty())
            {
                MongoContext.Instance.CinemaFactory.Add(movie);
            }
            else
            {
                // A batch update needs a stored movie under the given Id. If none exists, it fails
                // with MovieNotExistException and saves nothing.
                var cinema = this.Container.Resolve<Providers.Movies.IMoviesProvider>().GetMovieById(movie.Id);
                if (cinema == null)
                {
                    throw new MovieNotExistException(movie.Id);
                }
                this.Container.Resolve<_Series.IFilmDataCopier>().Copy(movie, cinema);
                MongoContext.Instance.CinemaFactory.Update(cinema);
            }

            // This runs for both added and updated movies, and it uses the input object rather
            // than the saved one.
            this.Container.Resolve<ISearchedEntityBuilder>().Build(movie, SearchedEntityType.Movie);
        }
    }
}
