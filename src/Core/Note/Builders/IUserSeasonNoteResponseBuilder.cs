/*
 * Declares building a user's note response for one season of a series.
 */
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserSeasonNoteResponseBuilder
    {
        UserSeasonNoteResponse GetNoteResponse(string userId, string seriesId, string seasonId);
    }
}
