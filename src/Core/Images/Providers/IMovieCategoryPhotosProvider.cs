/*
 * Declares a lookup of note photos for a movie category by element type, with an optional note id.
 */
using System;
using System.Collections.Generic;
using Common.Core.Images.Providers.Models;
using Common.SharedObject;

namespace Common.Core.Images.Providers
{
    public interface IMovieCategoryPhotosProvider
    {
        List<FilmNotePhoto> GetFilmNotePhotos(string movieId, EvaluateElementType type, Guid? noteId);
    }
}
