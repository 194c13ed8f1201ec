/*
 * Declares building the response for one note, addressed by user, series, season, episode and note
 * ids.
 */
using System;
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserEpisodeNoteItemResponseBuilder
    {
        UserEpisodeNoteItemResponse GetItemResponse(string userId, string seriesId, string seasonId, string episodeId, Guid noteid);
    }
}
