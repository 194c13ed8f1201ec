/*
 * Declares building a user's note response for one series.
 */
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserSeriesNoteResponseBuilder
    {
        UserSeriesNoteResponse GetNoteResponse(string userId, string seriesId);
    }
}
