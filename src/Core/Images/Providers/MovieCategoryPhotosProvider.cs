using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Images.Providers.Models;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Images.Providers
{
    public class MovieCategoryPhotosProvider : IMovieCategoryPhotosProvider
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Container comes from the shared UnityContainerCommon, not from constructor injection.
        /// </summary>
        public MovieCategoryPhotosProvider()
        {
            _container = UnityContainerCommon.GetContainer();
           
        }

        /// <summary>
        /// Get the photos of the user note when a note id is specified (Edit mode).
        ///  Otherwize create mode, an empty list is returned
        /// </summary>
        /// <param name="movieId"></param>
        /// <param name="type"></param>
        /// <param name="noteId"></param>
        /// <returns></returns>
        public List<FilmNotePhoto> GetFilmNotePhotos(string movieId, EvaluateElementType type, Guid? noteId)
        {
            if (movieId.IsNullOrEmpty()) throw new ArgumentNullException("movieId");
            var movie = _container.Resolve<IMoviesProvider>().GetMovieById(movieId);

            // An unknown movie throws instead of returning an empty list, even in create mode.
            if (movie == null)
            {
                throw new MovieNotExistException(movieId);
            }

            var result = new List<FilmNotePhoto>();
            if (noteId != null) //To edit existing note
            {
                var localCriticNote = _container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(movie.LocalCritics, noteId.Value);
                // A note that is not found, or has null Photos, yields an empty list; every photo
                // is tagged User.
                var notePhotos = localCriticNote?.Photos?.Select(a => new FilmNotePhoto {Photo = a, Type = FilmNotePhotoType.User}).ToList() ?? new List<FilmNotePhoto>();
                result.AddRange(notePhotos);
            }
            return result;
        }
    }
}
