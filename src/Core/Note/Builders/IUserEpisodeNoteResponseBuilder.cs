/*
 * Declares building a user's episode note response from user, series, season and episode ids.
 */
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserEpisodeNoteResponseBuilder
    {
        UserEpisodeNoteResponse GetNoteResponse(string userId, string seriesId, string seasonId, string episodeId);
    }
}
