/*
 * Loads a movie by id and decorates its awards with images. The awards collection loader, resolved
 * once from the shared Unity container with the awards file path, maps each award name to an
 * image. Awards with empty names are dropped, duplicate names removed, and the rest ordered by
 * pertinence with trimmed names.
 */
using MoreLinq;
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Note;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Resources;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Unity;
using Unity.Resolution;
using Utility = Evrifen.Service.Utilities.Utility;

namespace Common.Core.Movies.Builders
{
    public class CompletMovieBuilder : ICompleteMovieBuilder
    {
        private readonly IMoviesProvider _moviesProvider;
        private readonly ICollectionLoader _collectionLoader;

        public CompletMovieBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            this._moviesProvider = container.Resolve<IMoviesProvider>();
            // The loader is picked by the Award named registration and receives the awards file
            // path through the pathFile parameter override.
            this._collectionLoader = container.Resolve<ICollectionLoader>(CollectionLoaderType.Award.ToString(),
                new ParameterOverride("pathFile", FilesResources.Awards));
        }

        public Cinema GetMovie(string movieid)
        {
            if (Utility.IsNullOrEmpty(movieid))
            {
                throw new ArgumentNullException(nameof(movieid));
            }
            var movie = this._moviesProvider.GetMovieById(movieid);
            if (movie == null)
            {
                throw new MovieNotExistException(movieid);
            }
            // A movie without an awards list is returned exactly as loaded.
            if (movie.Awards == null)
            {
                return movie;
            }
            var awardsData = movie.Awards.Where(a => !Utility.IsNullOrEmpty(a.Name)).Select(awardForFilm => new AwardForFilmWithImage(awardForFilm) { Image = this._collectionLoader.GetImage(awardForFilm.Name) }).Cast<AwardForFilm>().ToList();
            // DistinctBy keeps the first award of each name, then the highest GetPertinence comes
            // first. Trim changes only the award copies built above.
            movie.Awards = awardsData.DistinctBy(a => a.Name).OrderByDescending(a => a.GetPertinence()).Select(a =>
            {
                a.Name = a.Name.Trim();
                return a;
            }).ToList();
            return movie;
        }
    }
}
