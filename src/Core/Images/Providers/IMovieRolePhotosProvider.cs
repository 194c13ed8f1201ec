/*
 * Declares a lookup of note photos for a person's role in a movie, with an optional note id.
 */
using System;
using System.Collections.Generic;
using Common.Core.Images.Providers.Models;

namespace Common.Core.Images.Providers
{
    public interface IMovieRolePhotosProvider
    {
        List<FilmNotePhoto> GetFilmNotePhotos(string movieId, string personId, Guid? noteId);
    }
}
