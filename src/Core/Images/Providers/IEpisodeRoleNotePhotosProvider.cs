/*
 * Declares a lookup of note photos for a person's role in an episode, with an optional note id.
 */
using System;
using System.Collections.Generic;
using Common.Core.Images.Providers.Models;

namespace Common.Core.Images.Providers
{
    public interface IEpisodeRoleNotePhotosProvider
    {
        List<FilmNotePhoto> GetFilmNotePhotos(string seriesId, string seasonId, string episodeId, string personId, Guid? noteId);
    }
}
