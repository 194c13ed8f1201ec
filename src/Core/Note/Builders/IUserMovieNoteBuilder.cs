/*
 * Declares building a user's note response for one movie.
 */
using Common.Core.Note.MovieUserNotes.Models;

namespace Common.Core.Note.Builders
{
    public interface IUserMovieNoteBuilder
    {
        UserMovieNoteResponse GetNoteResponse(string userid, string movieid);
    }
}
