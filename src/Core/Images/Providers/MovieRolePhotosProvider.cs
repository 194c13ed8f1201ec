/*
 * Returns a movie's photos that list the given person, tagged Global. When a note id is given, it
 * appends the photos of the user's role note, found through IEvaluatedItemFinder among
 * movie.Actors and tagged User. A missing movie raises MovieNotExistException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Images.Providers.Models;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Images.Providers
{
    public class MovieRolePhotosProvider : IMovieRolePhotosProvider
    {
        private readonly IUnityContainer _container;

        public MovieRolePhotosProvider()
        {
            _container = UnityContainerCommon.GetContainer();

        }

        public List<FilmNotePhoto> GetFilmNotePhotos(string movieId, string personId, Guid? noteId)
        {
            if (movieId.IsNullOrEmpty()) throw new ArgumentNullException("movieId");
            if (personId.IsNullOrEmpty()) throw new ArgumentNullException("personId");
            var movie = _container.Resolve<IMoviesProvider>().GetMovieById(movieId);
            if (movie == null)
            {
                throw new MovieNotExistException(movieId);
            }
            //Global list of photo for the specified person selected
            var result = movie.Photos?.Where(a => a.Persons?.Any(b => b == personId) ?? false)
                .Select(a => new FilmNotePhoto {Photo = a, Type = FilmNotePhotoType.Global}).ToList();

            // result is null when movie.Photos is null, and photos with a null Persons list never
            // match personId.
            if (noteId != null)
            {
                //Load user note photo
                var movieRoleNote = _container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, noteId.Value);
                if (movieRoleNote != null)
                {
                    var notePhotos = movieRoleNote.Photos?.Select(a => new FilmNotePhoto { Photo = a, Type = FilmNotePhotoType.User }).ToList() ?? new List<FilmNotePhoto>();
                    // Lazy creation lets note photos be returned even when the movie has no Photos
                    // list. With no note id or no note found, a null result is returned as it is.
                    if (result == null) result = new List<FilmNotePhoto>();
                    result.AddRange(notePhotos);
                }
            }

            return result;
        }
    }
}
