/*
 * Declares a lookup of note photos for an episode category, by series, season, episode, element
 * type and an optional note id.
 */
using System;
using System.Collections.Generic;
using Common.Core.Images.Providers.Models;
using Common.SharedObject;

namespace Common.Core.Images.Providers
{
    public interface IEpisodeCategoryPhotosProvider
    {
        List<FilmNotePhoto> GetFilmNotePhotos(string seriesId, string seasonId, string episodeId, EvaluateElementType type, Guid? noteId);
    }
}
